using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The rider. Rides on flat ground (y 0), checks the level's Rail and Ramp boxes itself, draws the
/// HUD laid out in the menu and hands each finished trick line to the carrier (MenuToMap).
/// HUD elements: 0 push, 1–3 grabs, 4 up (manual), 5 down, 6 and 7 turn left and right, 8 pause
/// icon, 9 ollie; labels 12 line points, 13 trick name, 14 trick line, 15 bonuses.
/// </summary>
public class PlayerScript : MonoBehaviour {
	[HideInInspector]
	public Vector2[] GUIPositions = new Vector2[16];
	[HideInInspector]
	public Vector2[] GUISizes = new Vector2[16];
	[HideInInspector]
	public Color GUIColor = Color.white;
	public Texture2D[] GUITextures = new Texture2D[10];
	public string[] GrabNames = new string[3];
	/// <summary>
	/// Grind names by the button held when landing on a rail: none, Up, Down.
	/// </summary>
	public string[] GrindNames = new string[3];
	public Transform Model;
	public Transform CamPos;
	public GameObject RagDollPfb;
	public GUISkin CustomSkin;
	public float TopSpeed = 8;
	public float PushForce = 4;
	public float OllieForce = 5;
	public float RampForce = 8;
	public float Gravity = 12;
	public float TurnSpeed = 90;
	public float SpinSpeed = 360;
	[HideInInspector]
	public float Speed;
	[HideInInspector]
	public bool Grounded = true;
	[HideInInspector]
	public bool PointsLabel;

	MenuToMap Carrier;
	int ControlWith;
	int ToFlyOut;
	int IsCamFirstPerson;
	Transform Cam;
	int[] Skills = new int[6];
	/// <summary>
	/// The menu's visibility tables for the ten textures; 6 and 7 follow ControlWith.
	/// </summary>
	bool[] ShownWhileGrounded = new bool[]{true,false,false,false,true,true,false,false,false,true};
	bool[] ShownWhileInAir = new bool[]{true,true,true,true,false,false,false,false,false,true};
	bool[] Held = new bool[10];
	bool[] Pressed = new bool[10];
	GameObject[] Rails = new GameObject[0];
	GameObject[] Ramps = new GameObject[0];

	float VerticalSpeed;
	bool FlyingOut = true;
	float Spin;
	int Grab = -1;
	string GrabText = string.Empty;
	float GrabTime;
	Transform Rail;
	int GrindKind;
	float GrindTime;
	bool Manualing;
	float ManualTime;
	bool Falling;
	float GroundTime;
	string TrickName = string.Empty;
	List<string> LineTricks = new List<string>();
	int LinePoints;
	float LineManual, LineGrind, LineSpin, LineGrab;

	public void Start () {
		Carrier=GameObject.Find("MenuToMapPfb(Clone)").GetComponent<MenuToMap>();
		ControlWith=PlayerPrefs.GetInt("ControlWith");
		ToFlyOut=PlayerPrefs.GetInt("ToFlyOut");
		IsCamFirstPerson=PlayerPrefs.GetInt("IsCamFirstPerson");
		for (int i=0;i<Skills.Length;i++)
			Skills[i]=PlayerPrefs.GetInt("Skills"+i);
		// Each skill level raises its value by a tenth: top speed, ollie height, spin speed;
		// the other three raise grab, grind and manual points in TrickPoints.
		TopSpeed*=1+Skills[0]*0.1f;
		OllieForce*=1+Skills[1]*0.1f;
		SpinSpeed*=1+Skills[2]*0.1f;
		bool buttons=ControlWith==1;
		ShownWhileGrounded[6]=buttons;
		ShownWhileGrounded[7]=buttons;
		ShownWhileInAir[6]=buttons;
		ShownWhileInAir[7]=buttons;
		Rails=GameObject.FindGameObjectsWithTag("Rail");
		Ramps=GameObject.FindGameObjectsWithTag("Ramp");

		Cam=GameObject.FindWithTag("MainCamera").transform;
		SmoothFollow follow=Cam.GetComponent<SmoothFollow>();
		if (IsCamFirstPerson==1)
			follow.enabled=false;
		else{
			CamPos.localPosition=new Vector3(PlayerPrefs.GetFloat("CamTargetX"),0.588f,0);
			follow.target=CamPos;
			follow.distance=PlayerPrefs.GetFloat("CamDistance");
			follow.height=PlayerPrefs.GetFloat("CamHeight");
			follow.heightDamping=PlayerPrefs.GetFloat("CamDamping");
			follow.rotationDamping=PlayerPrefs.GetFloat("CamDamping");
		}
	}

	Rect ElementRect(int i){
		return new Rect(Screen.width*GUIPositions[i].x,Screen.height*GUIPositions[i].y,Screen.width*GUISizes[i].x,Screen.width*GUISizes[i].y);
	}
	/// <summary>
	/// Touches are tested against the element rects, with y flipped as the menu does; began asks
	/// for a finger that came down this frame.
	/// </summary>
	bool Touching(int i,bool began){
		for (int t=0;t<Input.touchCount;t++){
			Touch touch=Input.GetTouch(t);
			if (touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled || (began && touch.phase!=TouchPhase.Began))
				continue;
			Vector2 pos=touch.position;
			pos.y=Screen.height-pos.y;
			if (ElementRect(i).Contains(pos))
				return true;
		}
		return false;
	}
	bool[] Shown(){
		return Grounded?ShownWhileGrounded:ShownWhileInAir;
	}
	/// <summary>
	/// Only the elements shown on the ground or in the air take touches.
	/// </summary>
	void ReadTouches(){
		bool[] shown=Shown();
		for (int i=0;i<10;i++){
			Held[i]=shown[i] && Touching(i,false);
			Pressed[i]=shown[i] && Touching(i,true);
		}
	}

	public void Update () {
		if (Falling)
			return;
		ReadTouches();
		float turn=Input.acceleration.x;
		if (ControlWith==1)
			turn=(Held[7]?1:0)-(Held[6]?1:0);
		float dt=Time.deltaTime;
		Vector3 from=transform.position;

		if (Rail){
			GrindTime+=dt;
			Move(dt);
			if (!Over(Rail,transform.position))
				EndGrind(0);
			else if (Pressed[9])
				Ollie(EndGrind(Top(Rail)));
		}
		else if (Grounded){
			if (Held[0])
				Speed=Mathf.MoveTowards(Speed,TopSpeed,PushForce*dt);
			else
				Speed=Mathf.MoveTowards(Speed,0,0.3f*dt);
			transform.Rotate(Vector3.up*turn*TurnSpeed*dt);
			if (Held[4] && Speed>0.5f){
				Manualing=true;
				ManualTime+=dt;
				TrickName="Manual";
			}
			else if (Manualing)
				EndManual();
			if (Pressed[9]){
				if (Manualing)
					EndManual();
				Ollie(0);
			}
			else{
				Move(dt);
				foreach (GameObject ramp in Ramps)
					if (!Over(ramp.transform,from) && Over(ramp.transform,transform.position))
						Launch(from);
			}
			if (Grounded && !Manualing && PointsLabel){
				GroundTime+=dt;
				if (GroundTime>=1)
					CloseLine();
			}
		}
		else{
			VerticalSpeed-=Gravity*dt;
			if (FlyingOut)
				Move(dt);
			Vector3 pos=transform.position;
			pos.y+=VerticalSpeed*dt;
			transform.position=pos;
			Spin+=turn*SpinSpeed*dt;
			transform.Rotate(Vector3.up*turn*SpinSpeed*dt);
			int grab=-1;
			for (int i=1;i<=3;i++)
				if (Held[i] && grab<0)
					grab=i-1;
			if (grab>=0){
				GrabTime+=dt;
				if (grab!=Grab)
					GrabText=GrabText==string.Empty?GrabNames[grab]:GrabText+" to "+GrabNames[grab];
			}
			Grab=grab;
			if (grab>=0)
				TrickName=GrabText;
			if (VerticalSpeed<0){
				foreach (GameObject rail in Rails)
					if (Over(rail.transform,pos) && from.y>=Top(rail.transform) && pos.y<=Top(rail.transform))
						LandOn(rail.transform);
				if (!Grounded && !Rail && pos.y<=0)
					LandOn(null);
			}
		}
	}

	public void LateUpdate () {
		// First person: the camera rides at the rider's head.
		if (IsCamFirstPerson==1 && Cam){
			Cam.position=transform.position+Vector3.up*1.6f;
			Cam.rotation=transform.rotation;
		}
	}

	void Move(float dt){
		transform.position=transform.position+transform.forward*Speed*dt;
	}
	static bool Over(Transform box,Vector3 pos){
		return Mathf.Abs(pos.x-box.position.x)<=box.localScale.x/2 && Mathf.Abs(pos.z-box.position.z)<=box.localScale.z/2;
	}
	static float Top(Transform box){
		return box.position.y+box.localScale.y/2;
	}
	void SetHeight(float y){
		Vector3 pos=transform.position;
		pos.y=y;
		transform.position=pos;
	}

	void Ollie(float height){
		SetHeight(height);
		StartAir(OllieForce);
	}
	void StartAir(float force){
		Grounded=false;
		VerticalSpeed=force;
		Spin=0;
		Grab=-1;
		GrabText=string.Empty;
		GrabTime=0;
		TrickName="Ollie";
	}
	/// <summary>
	/// Entering a ramp throws him up. Flying out keeps his forward speed; otherwise he goes up and
	/// comes back down the ramp the way he came.
	/// </summary>
	void Launch(Vector3 from){
		FlyingOut=Held[5];
		if (ToFlyOut==0)
			FlyingOut=!Held[5];
		StartAir(RampForce);
		TrickName=string.Empty;
		if (!FlyingOut){
			transform.position=from;
			transform.Rotate(Vector3.up*180);
		}
	}
	/// <summary>
	/// Lands on a rail, or on the ground when rail is null. A grab still held is a bail. The spin
	/// is rounded to the nearest 180, and the board turned to match.
	/// </summary>
	void LandOn(Transform rail){
		if (Grab>=0){
			StartCoroutine(Fall(true));
			return;
		}
		float spin=Mathf.Round(Mathf.Abs(Spin)/180)*180;
		transform.Rotate(Vector3.up*((Spin<0?-spin:spin)-Spin));
		string name="Ollie";
		if (GrabText!=string.Empty)
			name=GrabText;
		if (spin>=180)
			name=spin+" "+name;
		AddTrick(name,TrickPoints(100+spin/180*150,GrabTime,3),0,0,spin,GrabTime);
		FlyingOut=true;
		VerticalSpeed=0;
		if (rail){
			SetHeight(Top(rail));
			Rail=rail;
			GrindKind=0;
			if (Touching(4,false))
				GrindKind=1;
			if (Touching(5,false))
				GrindKind=2;
			GrindTime=0;
			TrickName=GrindNames[GrindKind];
		}
		else{
			SetHeight(0);
			Grounded=true;
		}
	}
	/// <summary>
	/// Ends the grind and drops him to the given height; returns that height.
	/// </summary>
	float EndGrind(float height){
		AddTrick(GrindNames[GrindKind],TrickPoints(50,GrindTime,4),0,GrindTime,0,0);
		Rail=null;
		SetHeight(height);
		Grounded=true;
		return height;
	}
	void EndManual(){
		AddTrick("Manual",TrickPoints(50,ManualTime,5),ManualTime,0,0,0);
		Manualing=false;
		ManualTime=0;
	}
	/// <summary>
	/// Base points plus 200 a second held, the time part raised a fifth by each level of the skill.
	/// </summary>
	int TrickPoints(float basepoints,float seconds,int skill){
		return (int)(basepoints+seconds*200*(1+Skills[skill]*0.2f));
	}
	void AddTrick(string name,int points,float manual,float grind,float spin,float grab){
		LineTricks.Add(name);
		LinePoints+=points;
		LineManual=Mathf.Max(LineManual,manual);
		LineGrind=Mathf.Max(LineGrind,grind);
		LineSpin=Mathf.Max(LineSpin,spin);
		LineGrab=Mathf.Max(LineGrab,grab);
		TrickName=name;
		PointsLabel=true;
		GroundTime=0;
	}
	void DropLine(){
		LineTricks.Clear();
		LinePoints=0;
		LineManual=0;
		LineGrind=0;
		LineSpin=0;
		LineGrab=0;
		PointsLabel=false;
		GroundTime=0;
	}
	/// <summary>
	/// The line's points are its tricks' points times the number of tricks. The carrier gets each
	/// name in order, then the points, then the challenge check.
	/// </summary>
	void CloseLine(){
		int count=LineTricks.Count;
		int points=LinePoints*count;
		foreach (string name in LineTricks)
			Carrier.TrickNameReleased(name);
		Carrier.AddPoints(points,count);
		Carrier.StartCoroutine(Carrier.ChallengeTry(LineManual,LineGrind,LineSpin,LineGrab,points));
		DropLine();
	}

	/// <summary>
	/// Drops the open line and stops him at once. A hard fall leaves a ragdoll for two seconds,
	/// then the rider comes back and the carrier counts the fall.
	/// </summary>
	public IEnumerator Fall(bool hard){
		DropLine();
		ResetPlayer();
		TrickName=string.Empty;
		if (!hard)
			yield break;
		Falling=true;
		GameObject ragdoll=GameObject.Instantiate(RagDollPfb,transform.position,transform.rotation);
		Model.gameObject.SetActive(false);
		yield return new WaitForSeconds(2);
		if (ragdoll)
			GameObject.Destroy(ragdoll);
		Model.gameObject.SetActive(true);
		Falling=false;
		ResetPlayer();
		Carrier.Fallen();
	}
	public void ResetPlayer(){
		Speed=0;
		Grounded=true;
		VerticalSpeed=0;
		FlyingOut=true;
		Spin=0;
		Grab=-1;
		GrabText=string.Empty;
		GrabTime=0;
		Rail=null;
		Manualing=false;
		ManualTime=0;
		SetHeight(0);
	}

	public void OnGUI () {
		GUI.skin=CustomSkin;
		bool[] shown=Shown();
		for (int i=0;i<10;i++)
			if (shown[i])
				GUI.DrawTexture(ElementRect(i),GUITextures[i]);
		GUI.skin.label.fontSize=(int)(Screen.width*0.028f);
		if (PointsLabel){
			GUI.color=Color.green;
			GUI.Label(LabelRect(12),LinePoints.ToString());
		}
		GUI.color=GUIColor;
		GUI.Label(LabelRect(13),TrickName);
		if (PointsLabel){
			GUI.Label(LabelRect(14),string.Join(" + ",LineTricks.ToArray()));
			GUI.Label(LabelRect(15),"x"+LineTricks.Count);
		}
	}
	Rect LabelRect(int i){
		return new Rect(Screen.width*GUIPositions[i].x,Screen.height*GUIPositions[i].y,Screen.width*GUISizes[i].x,Screen.height*GUISizes[i].y);
	}
}
