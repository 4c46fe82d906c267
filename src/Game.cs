/*
 * Runs a three-dimensional snake on a grid of width cells per side: every framelength seconds the
 * head steps one cell along playerforward, and the arrow keys turn the forward/up pair a quarter
 * turn. UpdateTail keeps the cell, forward and up of each step in three parallel lists, trims them
 * to playerlength and draws them as tweened beams. CheckDeath ends the run and updates the high
 * score.
 */
using UnityEngine;
using System.Collections.Generic;
using Direction = Triple.Direction;

public class Game : MonoBehaviour 
{
	public float framelength = 0.4f;//sec
	public Direction playerup;
	public Direction playerforward = Direction.East;
	public GameObject beamprefab;
	public GameObject player;
	public Triple playerpos = new Triple();
	public GameObject boundingbox;
	
	public Triple blippos;
	public int width = 10;
	public int playerlength;
	public AudioClip sndtick;
	public AudioClip sndcollect;
	public AudioClip snddead;
	public AudioSource source;
	
	private List<GameObject> beamobs;
	private List<Direction> beamdirs;
	private List<Direction> beamups;
	private List<Triple> beamposes;
	
	
	public GameObject blip;
	private GameObject beambox;
	public int inittraillength;
	private bool dead = false;
	/// <summary>
	/// Static, so it survives the scene reload done by R: later scenes skip the title and start at
	/// once.
	/// </summary>
	private static bool awake = false;
	public TextMesh tm;
	
	/// <summary>
	/// Objects sit at cell centres: width 10 starts the head at cell (5,5,5), drawn at
	/// (5.5,5.5,5.5).
	/// </summary>
	public Vector3 PointToCoord(Triple t)
	{
		return new Vector3(t.x + 0.5f, t.y + 0.5f, t.z + 0.5f);
	}
	public Vector3 PointToVector(Triple t)
	{
		return new Vector3(t.x, t.y, t.z);
	}


	void Awake()
	{
		player = this.gameObject;
		playerpos = new Triple(width/2, width/2,width/2);
		blippos = new Triple(width/2, width/2 + 3,width/2);
		beambox = new GameObject("beambox");
		// Spans 0..width on each axis, the same range CheckDeath allows.
		boundingbox.transform.localScale = Vector3.one * width;
		boundingbox.transform.position = boundingbox.transform.localScale / 2;
		
		beamobs = new List<GameObject>();
		beamdirs = new List<Direction>();
		beamups = new List<Direction>();
		beamposes = new List<Triple>();
		playerlength = inittraillength;
		
		if(!awake)
		{
			tm.gameObject.active = true;
			int highscore = PlayerPrefs.GetInt("highscore",0);
			tm.text = "3NAKE\narrow keys to move\nr to restart\npress SPACE to begin\n\n highscore:" + highscore;
		}
		
		SetBlipPos();
	}//Awake
	
	/// <summary>
	/// Random.Range with ints excludes the max, so each coordinate runs 0..width-1; a blip landing
	/// on the head is eaten at once and placed again.
	/// </summary>
	void SetBlipPos()
	{
		blippos = new Triple(Random.Range(0,width), Random.Range(0,width), Random.Range(0,width));
		blip.transform.position = PointToCoord(blippos);
		
		TryCollectBlip();
	}//SetBlipPos
	
	void TryCollectBlip()
	{
		if(blippos.Equals(playerpos))
		{
			source.PlayOneShot(sndcollect);
			playerlength++;
			SetBlipPos();
		}
	}
	
	void Update()
	{		
		if(Input.GetKeyDown(KeyCode.R))
		{
			Application.LoadLevel("MainScene");
		}
		
		if(dead)
			return;
		
		if(!awake)
		{
			if(Input.GetKeyDown(KeyCode.Space))
			{
				tm.gameObject.active = false;
				awake = true;
			}
			return;
		}
		
		// With up Up and forward East, -1 (three quarter turns) rolls up to North, and RightArrow
		// rolls it to South. The first SetPlayerPos(false) only runs CheckDeath.
		if(Input.GetKeyDown (KeyCode.LeftArrow))
		{
			this.SetPlayerPos(false);
			playerup = playerup.RotateAround(playerforward, -1);
			TryCollectBlip();
			this.SetPlayerPos();
			
		}
		
		if(Input.GetKeyDown (KeyCode.RightArrow))
		{
			this.SetPlayerPos(false);
			playerup = playerup.RotateAround(playerforward, 1);
			TryCollectBlip();
			
			this.SetPlayerPos();
		}
		
		// t = up × forward is the sideways axis, so turning both vectors about it pitches the
		// head: with up Up and forward East, t is South, forward becomes Up and up becomes West.
		if(Input.GetKeyDown (KeyCode.UpArrow))
		{
			this.SetPlayerPos(false);
			
			Direction t = playerup.Cross(playerforward);
			playerforward = playerforward.RotateAround(t, 1);
			playerup = playerup.RotateAround(t, 1);
			TryCollectBlip();
			this.SetPlayerPos();
			
		}
		
		if(Input.GetKeyDown (KeyCode.DownArrow))
		{
			this.SetPlayerPos(false);
			
			Direction t = playerup.Cross(playerforward);
			playerforward = playerforward.RotateAround(t, -1);
			playerup = playerup.RotateAround(t, -1);
			TryCollectBlip();
			
			this.SetPlayerPos();
		}
		
		// Subtracting keeps the remainder: framelength 0.4 with time 0.45 ticks once and carries
		// 0.05; at most one tick runs per frame.
		time += Time.deltaTime;
		if(time > framelength)
		{
			time -= framelength;
			this.GameTick();
		}
	}//Update
	float time=0;
	
	void GameTick()
	{
		playerpos = playerpos + playerforward.ToTriple();
		TryCollectBlip();
		
		this.SetPlayerPos();
		this.UpdateTail();
		if(!dead)
			source.PlayOneShot(sndtick);
	}
	
	void UpdateTail()
	{
		// The newest entry is the head's own cell, so it gets no beam; see the Count-1 bounds
		// below.
		if(beamposes.Count == 0 || !playerpos.Equals(beamposes[beamposes.Count - 1]))
		{
			this.beamposes.Add(this.playerpos);
			this.beamdirs.Add(this.playerforward);
			this.beamups.Add(this.playerup);
		}
		while(this.beamposes.Count > this.playerlength)
		{
			this.beamposes.RemoveAt(0);
			this.beamdirs.RemoveAt(0);
			this.beamups.RemoveAt(0);
		}
		while(this.beamobs.Count < this.beamposes.Count-1)
		{
			GameObject newob = (GameObject)GameObject.Instantiate(beamprefab);
			newob.transform.parent = beambox.transform;
			this.beamobs.Add(newob);
		}
		
		for(int i = 0; i < beamposes.Count-1; i++)
		{
			Triple pos = this.beamposes[i];
			Direction d = this.beamdirs[i];
			Direction d2 = this.beamups[i];
			GameObject beamob = this.beamobs[i];
			
			Vector3 targetpos = this.PointToCoord(pos);
			Quaternion targetrot = Quaternion.LookRotation(d.ToVector(), d2.ToVector());
			
			beamob.GetComponent<TweenTo>().Tween(targetpos,targetrot);	
		}
		
		this.CheckDeath();
	}//UpdateTail
	
	void CheckDeath()
	{
		// A death is handled once, though SetPlayerPos and UpdateTail both check on a tick.
		if(dead)
			return;
		
		// d3 = up × forward is the segment's sideways axis; removing it from both cells makes a
		// beam fill its whole line along d3. A beam at (2,3,4) heading East with up Up has d3
		// South, so a head at (2,3,9) also maps to (2,3,0) and dies.
		for(int i = 0; i < this.beamobs.Count; i++)
		{
			Triple pos = this.beamposes[i];
			Direction d = this.beamdirs[i];
			Direction d2 = this.beamups[i];
			
			Direction d3 = d2.Cross(d);
						
			Triple beamproj = pos - pos.ProjectOnto(d3);
			Triple playerproj = playerpos - playerpos.ProjectOnto(d3);
			
			if(beamproj.Equals(playerproj))
			{
				dead = true;
			}
		}
		
		if(playerpos.x < 0 || playerpos.y < 0 || playerpos.z < 0 || 
		   playerpos.x >= width || playerpos.y >= width || playerpos.z >= width)
		{
			this.dead = true;
		}
		
		if(dead)
		{
			// Score is the growth over the starting length.
			int score = playerlength - inittraillength;
			int highscore = PlayerPrefs.GetInt("highscore",0);
			if(score > highscore)
			{
				PlayerPrefs.SetInt("highscore", score);
				highscore = score;
			}
			
			
			tm.text = "YOU DIED" + "\nscore: " + score + "\nhighscore: " + 
				highscore + "\nPress R to restart";
			tm.gameObject.active = true;
			source.PlayOneShot(snddead);
		}
	}//CheckDeath
	
	/// <summary>
	/// Only tween=true moves the head; CheckDeath runs either way.
	/// </summary>
	void SetPlayerPos(bool tween = true)
	{
		Vector3 targetpos = this.PointToCoord(playerpos);
	
		Quaternion targetrot = Quaternion.LookRotation(playerforward.ToVector(), playerup.ToVector());
			
		if(tween)
		{
			this.GetComponent<TweenTo>().Tween(targetpos, targetrot);	
		}
		
		this.CheckDeath();
	}
}
