/// <summary>
/// Displays the current level as text: Awake finds the MainScript on the root object "Camera" once,
/// and each frame Update writes "Level " plus that script's GetLevel result into guiText.
/// </summary>
[System.Serializable]
public class LevelNumber : UnityEngine.MonoBehaviour
{
    private UnityEngine.GameObject mainCamera;
    private MainScript mainScript;
    
    public virtual void Awake()
    {
        // The leading slash makes Find match only a top-level object named Camera.
        this.mainCamera = UnityEngine.GameObject.Find("/Camera");
        if (!this.mainCamera)
        {
            UnityEngine.Debug.Log("No Camera found");
        }
        else
        {
            this.mainScript = (MainScript)this.mainCamera.GetComponent(typeof(MainScript));
            if (!this.mainScript)
            {
                UnityEngine.Debug.Log("No MainScript found");
            }
        }
    }
    
    public virtual void Update()
    {
        this.guiText.text = "Level " + ((IslaBombaScript)this.mainScript).GetLevel();
    }
}
