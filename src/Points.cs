/*
 * Shows a floating score text that rises, fades and then removes itself.
 */
using UnityEngine;

[System.Serializable]
public class Points : MonoBehaviour {
    public int counter = 0;
    private TextMesh text3d;

	public virtual void Start() {

	}
	
	public virtual void Awake() {
		// The cast truncates 0.7 to 0, so fontSize is set to 0.
		int size = (int) 0.7f;
		text3d = (TextMesh) GetComponent(typeof(TextMesh));
		text3d.fontSize=size;
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Timing counts frames, not seconds: the text climbs 0.01 units per frame, starts its fade
		// at frame 50 and is destroyed at frame 200.
		counter++;
		Vector3 pos = transform.position;
		pos.y = transform.position.y + 0.01f;
		transform.position = pos;
		if(counter == 50){
			StartCoroutine(Fade.use.Alpha(text3d.renderer.material,1.0f,0f,1.0f));
		}
		
		if(counter == 200){
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void SetPoints(int points){
		text3d.text = string.Empty + points;
	}
}
