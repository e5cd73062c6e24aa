/*
 * Runs a Conway-style life grid on a wrapping width×height board and draws live cells white on a
 * point-filtered texture in this object's material. Where cells die of heavy crowding, it drops
 * kill boxes through a fallingKillBoxes component. Each Update first applies the changes queued in
 * the previous frame and then queues the next ones, so a decision shows one frame later.
 * player_death, sent by a dying player, silences one neighbour direction and hands its weight to
 * the next live direction; the ninth death restores everything and reseeds the grid.
 */
using UnityEngine;

public class CA : MonoBehaviour {
	
	/// <summary>
	/// Layer 0 holds each cell's current state (1 alive, 0 dead); layer 1 holds the change queued
	/// for the next Update: 1 birth, -1 death, 0 none.
	/// </summary>
	private float[,,] world;
	Texture2D texture;
	private enum Direction
	{
		NW, N, NE, W, C, E, SW, S, SE
	}

	public int width = 100;
	public int height = 100;
  public float density = 0.05f;
	public float bg_rad_prob = 0.1f;
	public int[] player_states = new int[9];
	public int[] prev_player_states = new int[9];
	public float[] dir_weights = new float[9];

	int size;

  public int dead_player_count;

  Color[] tempArray;

  private Color BLACK = new Color(0.0f, 0.0f, 0.0f, 1.0f);
  private Color WHITE = new Color(1.0f, 1.0f, 1.0f, 1.0f);

  fallingKillBoxes fkb;

  void Start () {
    fkb = GetComponent<fallingKillBoxes>();
    world = new float[width, height, 2];
    texture = new Texture2D(width, height);
		GetComponent<Renderer>().material.SetTexture("_MainTex", texture);
		texture.filterMode = FilterMode.Point;
		size = width * height;

		// Queues births at width*height*density random picks, e.g. 500 picks for a 100×100 board
		// at 0.05; a cell picked twice is set once, so fewer cells may come alive.
		for(int i = 0; i < width*height*density; i++){
			world[(int)(Random.value*width), (int)(Random.value*height), 1] = 1;
		}

		for (int i =0; i<9; i++)
		{
			player_states[i] = 1;
			prev_player_states[i] = 0;
			dir_weights[i] = 1;
		}

    tempArray = new Color[size];
    clear_array(tempArray);
  }
  void Update(){

    texture.SetPixels(tempArray);
    clear_array(tempArray);

    for(int i = 0; i < width; i++){
      for(int j = 0; j < height; j++){
        // A queued birth, or no queued change on a live cell, keeps the cell alive and white; a
        // queued death only clears it.
        if (world[i,j,1] == 1 ||  (world[i,j,1] == 0 && world[i,j,0] == 1)  )
        {
          world[i,j,0] = 1;
          tempArray[j * width + i] = WHITE;
        }
        if (world[i,j,1] == -1 )
        {
          world[i,j,0] = 0;
        }

        world[i,j,1] = 0;
      }
    }
    texture.SetPixels(tempArray, 0);
    texture.Apply(false);

   for(int i = 0; i < width; i++){
      for(int j = 0; j < height; j++){
        float C = world[i,j,0];
        // Counts read layer 0 only, so every cell is judged against the same generation while
        // layer 1 fills.
        float n = neighbors(i,j);

        if(C == 1){ //If alive
          if(n < 2){ //Less than 2 neighbors - Die
            world[i,j,1] = -1;
          }
          else if(n > 3)
          {
            // die
            world[i,j,1] = -1;
            // More than five weighted neighbours also drops a kill box; sqx is the column as a
            // fraction of the width, e.g. column 25 of 100 gives 0.25.
            if (n > 5)
            {
              float sqx = ((float)(i))/ ((float)width);
              fkb.createDeathFromAbove(sqx);
            }
          }
        }
        else if (C == 0 && n == 3) //If empty, check if birth
        {
          world[i,j,1] = 1;
        }
      }
    }

    //Background radiation
    if(Random.value < bg_rad_prob){
      int x = Random.Range(0, width);
      int y = Random.Range(0, height);
      // Flips the queued value: 0 becomes a birth and a queued birth is cancelled. A queued death
      // (-1) becomes 2, which no branch of the apply pass matches, so that cell keeps its state.
      world[x,y,1] = 1 - world[x,y,1];
    }

}

	/// <summary>
	/// Sums the eight surrounding states scaled by dir_weights, skipping directions whose player is
	/// dead; C adds nothing. The modulo wraps edges, e.g. x 0 on a 100-wide board reads column 99
	/// to the west, and N is y+1.
	/// </summary>
	float neighbors(int x, int y){
		float ret = 0;

		for (int i = 0; i < 9; i++)
		{
			if (player_states[i] == 1) //If player alive - Take neighbor into account
			{
				Direction direction = (Direction)(i);
				switch (direction)
				{
					case Direction.NW:
						ret += dir_weights[i]* world[(x+width-1)%width, (y+1)%height, 0];
						break;
					case Direction.N:
						ret += dir_weights[i]* world[x, (y+1)%height, 0];
						break;
					case Direction.NE:
						ret += dir_weights[i]* world[(x+1)%width, (y+1)%height, 0];
						break;
					case Direction.W:
						ret += dir_weights[i]* world[(x+width-1)%width, y, 0];
						break;
					case Direction.C:
						break;
					case Direction.E:
						ret += dir_weights[i]* world[(x+1)%width, y, 0];
						break;
					case Direction.SW:
						ret += dir_weights[i]* world[(x+width-1)%width, (y+height-1)%height, 0];
						break;
					case Direction.S:
						ret += dir_weights[i]* world[x, (y+height-1)%height, 0];
						break;
					case Direction.SE:
						ret += dir_weights[i]* world[(x+1)%width, (y+height-1)%height, 0];
						break;
				}
			}
		}

		return ret;
	}

  private void clear_array(Color[] arrayToFill){
      for(int i = 0; i < arrayToFill.Length; i++){
        arrayToFill[i] = BLACK;
      }
  }	

	public void player_death(int id)
	{
    // Callers pass 1-based ids; Player1 sends 9, which becomes index 8, SE.
    id -= 1;
		dead_player_count++;
		if (dead_player_count < 9)
		{
			prev_player_states[id] = 1;
			int available_neighbour = id + 1;
			// The search wraps within 0..8, e.g. id 8 starts at index 0.
			available_neighbour =(int)Mathf.Repeat(available_neighbour,9.0f);
			// Skips dead directions and C, which never counts, until a live one is found.
			for (; player_states[available_neighbour] == 0 || available_neighbour == (int)Direction.C;available_neighbour++, available_neighbour =(int)Mathf.Repeat(available_neighbour,9.0f)) 
			{
			}
			// Moves one unit of weight from the dying direction to the live one found, e.g. SE
			// dying with NW alive leaves NW at 2 and SE at 0, so the total weight is unchanged.
			dir_weights[available_neighbour] += 1;
			dir_weights[id] -= 1;
			player_states[id] = 0;
		}
		else //Everyone dies!!
		{
			// Restores every direction to live with weight 1 and queues a random seeding on top of
			// the current board.
			dead_player_count = 0;
			for (int i =0; i<9; i++)
			{
				player_states[i] = 1;
				prev_player_states[i] = 0;
				dir_weights[i] = 1;
			}

			for(int i = 0; i < width*height*density; i++){
				world[(int)(Random.value*width), (int)(Random.value*height), 1] = 1;
			}
		}

	}

}
