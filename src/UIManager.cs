/*
 * Drives a pause menu, the background music volume and a fade into another scene, using this
 * object's AudioSource and a renderer's material. Awake starts a music fade-in. Each Update
 * toggles the menu on Space, quits on Escape, and sets Time.timeScale from activeGui: 0 while
 * paused, 1 otherwise. goToMainScene replaces the running fade with one that lowers the volume,
 * raises the material's alpha and then loads scene 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


public class UIManager : MonoBehaviour {
    public GameObject gui;
    public GameObject aboutPanel;
    public GameObject controlPanel;
    public bool activeGui;
    bool activeAbout;
    bool activeControls;
    int tScale;
    AudioSource bg;
    enum Fade{In, Out};
    IEnumerator fade;
    float fadeTime;
    public Renderer rend;

    void Awake () {
      bg = GetComponent<AudioSource>();
      fadeTime = 4.0f;
      activeGui = false;
        activeAbout = false;
        activeControls = false;
        fade = FadeMusic(fadeTime, Fade.In);
        StartCoroutine(fade);
        tScale = 1;
    }
	
	// Update is called once per frame
	void Update () {
        if (activeGui)
        {
            tScale = 0;
        }
        else
        {
            tScale = 1;
        }

        // The new state is the inverse of the panel's actual active state rather than of
        // activeGui. This keeps the flag in step with the panel even after the panel has been
        // changed some other way.
        if (Input.GetKeyUp (KeyCode.Space)) {
            activeGui = !gui.activeInHierarchy;
			    gui.SetActive (activeGui);
			} else if (Input.GetKey(KeyCode.Escape)){
            Application.Quit();
        }

        Time.timeScale = tScale;
    }

    public void quitGame()
    {
        Application.Quit();
    }

    public void goToMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void goToMainScene()
    {
        // Restores normal time first and leaves the pause, so the next Update keeps it; at scale 0
        // Time.deltaTime is 0 and the fade would never advance.
        Time.timeScale = 1;
        activeGui = false;
        if (fade != null) { StopCoroutine(fade); }
        fade = FadeToNewScene(fadeTime, Fade.Out);
        StartCoroutine(fade);
        print("go");
    }

    IEnumerator FadeToNewScene(float timer, Fade fadeType)
    {
        float start = fadeType == Fade.In ? 0.0f : 1.0f;
        float end = fadeType == Fade.In ? 1.0f : 0.0f;
        float i = 0.0f;
        // step is the share of the fade per second, so i reaches 1 after about timer seconds of
        // scaled time. With timer 4, step is 0.25, and at 60 frames a second i gains about 0.004
        // each pass. The alpha runs opposite to the volume: on a fade out, the volume drops from 1
        // to 0 while the alpha rises from 0 to 1.
        float step = 1.0f / timer;

        while (i <= 1.0f)
        {
            i += step * Time.deltaTime;
            bg.volume = Mathf.Lerp(start, end, i);
            Color c = rend.material.color;
            c.a = Mathf.Lerp(end, start, i);
            rend.material.color = c;
            yield return new WaitForSeconds(step * Time.deltaTime);
        }

        SceneManager.LoadScene(1);
    }

    IEnumerator FadeMusic(float timer, Fade fadeType)
    {
        float start = fadeType == Fade.In ? 0.0f : 1.0f;
        float end = fadeType == Fade.In ? 1.0f : 0.0f;
        float i = 0.0f;
        float step = 1.0f / timer;

        while (i <= 1.0f)
        {
            i += step * Time.deltaTime;
            bg.volume = Mathf.Lerp(start, end, i);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
    }

    public void toggleAbout()
    {
        activeAbout = !aboutPanel.activeInHierarchy;
        aboutPanel.SetActive(activeAbout);
    }

    public void toggleControls()
    {
        activeControls = !controlPanel.activeInHierarchy;
        controlPanel.SetActive(activeControls);
    }

    public void pause(bool b)
    {
        if (!b)
        {
            tScale = 1;
            activeGui = false;
        }
        else {
            tScale = 0;
            activeGui = true;
        }
    }
}
