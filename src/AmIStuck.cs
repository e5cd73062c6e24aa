using UnityEngine;

/// <summary>
/// Every timeCheck seconds, a runner that advanced less than threshold in x is sent home and
/// reported dead with way 3.
/// </summary>
public class AmIStuck : MonoBehaviour {
  float lastCheckTime;
  Vector3 lastCheckPos;

public   float timeCheck; //Time between checks
public  float threshold; //x movement is lesser than this to kill

	// Use this for initialization
	void Start () {
    lastCheckTime = 0;
    // A random 8 to 11 s interval keeps runners from all checking on the same frame.
    timeCheck = Random.Range(8f, 11f);
		threshold = 5.0f;
    lastCheckPos = gameObject.transform.position;
    lastCheckTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {

    if ((Time.time - lastCheckTime) > timeCheck)
    {
      //Are you stuck?!

      if (transform.position.x - lastCheckPos.x < threshold)
      { //Stuck!!!
        gameObject.SendMessage("playerDeath", 3);
        gameObject.transform.position = gameObject.GetComponent<UnityStandardAssets._2D.Restarter>().homePosition;
        resetVal();
      }

      lastCheckPos = gameObject.transform.position;
      lastCheckTime = Time.time;
    }

	}

  private void resetVal()
  {
    lastCheckPos = gameObject.transform.position;
    lastCheckTime = Time.time;
  }


}
