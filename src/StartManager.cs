using UnityEngine;


public class StartManager : MonoBehaviour 
{
	int frame = 0;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		frame++;
		if(frame == 2)
		{
			SceneManager2.instance.Load("Title");
		}
	}
}
