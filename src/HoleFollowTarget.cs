/*
 * Moves a circular hole drawn by this object's material onto the object named by the target
 * selection. ChangeBomba1, ChangeBomba2 and ChangeNull set the selection from outside. While
 * mainScript reports control, Update resolves the selection to a GameObject through mainScript's
 * getters, projects it from the main camera onto the nearest collider, and writes the hit point
 * and radius into shader properties. Start must first find the object at /Camera, since Update
 * reads both mainScript and mainCamera.
 */
using UnityEngine;

public partial class HoleFollowTarget : MonoBehaviour 
{
	private IslaBombaScript mainScript;
	
	private enum Target
	{
		Pingu1,
		Pingu2,
		Rabbit1,
		Rabbit2,
		Turtle1,
		Turtle2,
		Bomba1,
		Bomba2,
		Bomba3,
		Bomba4,
		None
	};
	
	public Material holeMaterial;
	public float radius;
	
	private Transform realTarget;		
	private Camera mainCamera;
	
	// The constructor
	public HoleFollowTarget()
	{
		radius = 0.015f;
	}

	// Called just after awake
	public virtual void Start()
	{
		GameObject main = GameObject.Find("/Camera");
		if (!main) {
			Debug.Log("No Camera found");
			return;
		}
		
		mainScript = main.GetComponent(typeof(MainScript)) as IslaBombaScript;		
		if (!mainScript) Debug.Log("No MainScript found");
		
		mainCamera = main.GetComponent(typeof(Camera)) as Camera;
	}

	// Changes the hole of the material by changing the position in which it should be drawn.
	public virtual void ChangeBomba1()
	{
		target = Target.Bomba1;
	}
	
	public virtual void ChangeBomba2()
	{
		target = Target.Bomba2;
	}
	
	public virtual void ChangeNull()
	{
		target = Target.None;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		GameObject go = null;
		
		if(mainScript.GetControl())
		{
			// On level 20 the selection is recomputed every frame and overrides any ChangeBomba
			// call: the bomb while it is at or above the rabbit's height, the rabbit otherwise.
			if(mainScript.level == 20)
			{
				GameObject rabbit = mainScript.GetRabbit(0);
				GameObject bomb = mainScript.GetBomba(0);	
				
				if(bomb.transform.position.y >= rabbit.transform.position.y)
					target = Target.Bomba1;
				else
					target = Target.Rabbit1;
			}
			
			if(target == Target.Pingu1) 
				go = mainScript.GetPenguin(0);
			else if(target == Target.Pingu2) 
				go = mainScript.GetPenguin(1);
			else if(target == Target.Turtle1) 
				go = mainScript.GetTurtle(0);
			else if(target == Target.Turtle2) 
				go = mainScript.GetTurtle(1);
			else if(target == Target.Bomba1) 
				go = mainScript.GetBomba(0);
			else if(target == Target.Bomba2) 
				go = mainScript.GetBomba(1);
			else if(target == Target.Bomba3) 
				go = mainScript.GetBomba(2);
			else if(target == Target.Bomba4) 
				go = mainScript.GetBomba(3);
			else if(target == Target.Rabbit2) 
				go = mainScript.GetRabbit(1);
			else if(target == Target.Rabbit1) 
				go = mainScript.GetRabbit(0);
				
			// A null result, as with None, leaves realTarget on the last object resolved, so the
			// hole keeps following it.
			if(go != null)
				realTarget = go.transform;
			
			if(realTarget)
			{
				// The ray runs from the camera through the target's screen position, so the hole
				// lands on the first collider along that line, which may be the target itself.
				Ray ray = mainCamera.ScreenPointToRay(mainCamera.WorldToScreenPoint(realTarget.position));
				RaycastHit hit = new RaycastHit(); 
				if(Physics.Raycast(ray, out hit))
				{
					Material[] mats = renderer.materials;
					// Slot 3 carries the hole by default; level 22 moves it to slot 4 and also
					// sets slot 5, so the renderer needs at least four or six materials
					// respectively.
					int index = 3;
					
					if(mainScript.level == 22)
					{
						index = 4;
						mats[5].SetVector("_ObjPos",  new Vector4(hit.point.x, hit.point.y, hit.point.z, 0f ));
						mats[5].SetFloat("_Radius", radius);
					}
					
					mats[index].SetVector("_ObjPos",  new Vector4(hit.point.x, hit.point.y, hit.point.z, 0f ));
					mats[index].SetFloat("_Radius", radius);
					renderer.materials = mats;
				}
			}
		}
	}
}
