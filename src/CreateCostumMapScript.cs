using UnityEngine;
using System.Collections;

/// <summary>
/// Custom maps. On the menu camera it is the editor: a grid of cells, each empty or one of the
/// piece prefabs, kept in PlayerPrefs "CustomMap" as one character per cell ('0' empty, '1' the
/// first piece). On the CustomMap object of scene 10, Playable builds the saved layout.
/// </summary>
public class CreateCostumMapScript : MonoBehaviour {
	public GameObject[] Pieces = new GameObject[3];
	public int GridSize = 6;
	public float CellSize = 8;
	int[] Cells;
	bool Loaded;

	public void LoadLayout(){
		string str=PlayerPrefs.GetString("CustomMap");
		Cells=new int[GridSize*GridSize];
		for (int i=0;i<Cells.Length && i<str.Length;i++){
			Cells[i]=str[i]-'0';
			if (Cells[i]<0 || Cells[i]>Pieces.Length)
				Cells[i]=0;
		}
		Loaded=true;
	}
	public void SaveLayout(){
		string str=string.Empty;
		for (int i=0;i<Cells.Length;i++)
			str+=Cells[i].ToString();
		PlayerPrefs.SetString("CustomMap",str);
	}
	/// <summary>
	/// Saves, then gives the screen back to the menu.
	/// </summary>
	public void BackToMenu(){
		SaveLayout();
		Loaded=false;
		GetComponent<MenuScript>().enabled=true;
		enabled=false;
	}
	public void Update(){
		if (Loaded && Input.GetKeyDown(KeyCode.Escape))
			BackToMenu();
	}
	public void OnGUI(){
		if (!Loaded)
			LoadLayout();
		GUI.Label(new Rect(Screen.width*0.55f,Screen.height*0.05f,Screen.width*0.4f,Screen.height*0.1f),"Custom Map");
		// Cells are square, sized by screen height; row 0 is the row nearest the spawn point, at
		// the bottom.
		float size=Screen.height*0.8f/GridSize;
		for (int i=0;i<Cells.Length;i++){
			int col=i%GridSize;
			int row=i/GridSize;
			string str="-";
			if (Cells[i]>0)
				str=Pieces[Cells[i]-1].name;
			if (GUI.Button(new Rect(Screen.width*0.05f+col*size,Screen.height*0.9f-(row+1)*size,size,size),str))
				Cells[i]=(Cells[i]+1)%(Pieces.Length+1);
		}
		if (GUI.Button(new Rect(Screen.width*0.6f,Screen.height*0.65f,Screen.width*0.3f,Screen.height*0.1f),"Play")){
			SaveLayout();
			Loaded=false;
			GetComponent<MenuScript>().LoadMap(10);
		}
		if (GUI.Button(new Rect(Screen.width*0.6f,Screen.height*0.8f,Screen.width*0.3f,Screen.height*0.1f),"Back"))
			BackToMenu();
	}
	/// <summary>
	/// Places a clone of each saved piece at its cell, in front of this object. Clones keep the
	/// piece's tag, so the rider rides the rails and ramps.
	/// </summary>
	public IEnumerator Playable(){
		LoadLayout();
		for (int i=0;i<Cells.Length;i++){
			if (Cells[i]==0)
				continue;
			GameObject piece=Pieces[Cells[i]-1];
			Vector3 pos=transform.position+transform.right*((i%GridSize)*CellSize)+transform.forward*((i/GridSize)*CellSize);
			pos.y+=piece.transform.position.y;
			GameObject.Instantiate(piece,pos,transform.rotation);
		}
		yield return null;
	}
}
