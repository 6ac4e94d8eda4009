/*
 * Drives a flying enemy from FixedUpdate by writing transform position, euler angles and scale.
 * For 6.5 s after timeToFly, a timeline raises it on a sine curve, plays a cry and glides it
 * through two fixed points while shrinking scale from 1.25 to 1. After that, estado selects
 * between patrolling along z with sphere-cast scans at each end, warning, diving to grab an
 * object, climbing to push a block and fire an explosive, spinning to throw, and a stunned fall
 * entered through Grogui. Start caches the start transform and mainScript and calls Reset, which
 * restarts the timeline.
 */
using System;
using UnityEngine;
[System.Serializable]
public class Kebra : MonoBehaviour
{
    /// <summary>
    /// Captured in Start and written back by Reset. startPosition.y is also the base of the intro
    /// sine rise.
    /// </summary>
    private Quaternion startRotation;
    private Vector3 startPosition;
    /// <summary>
    /// Taken from the root object named Camera. It is used for camera zoom calls and reset
    /// registration, and it is cast to IslaBombaScript for the victory check.
    /// </summary>
    private MainScript mainScript;
    /// <summary>
    /// Reset sets it to Time.time + 2, so nothing moves for 2 s. The timeline runs until timeToFly
    /// + 6.5, and only then does the estado switch take over.
    /// </summary>
    private float timeToFly;
    /// <summary>
    /// Updated on every tick of the idle part of the timeline before timeToFly + 4.5, so it holds
    /// the last such position, where the first glide leg starts.
    /// </summary>
    private Vector3 oldPos;
    /// <summary>
    /// grito is used for the intro cry, each warning and the fall below y = -3; bloqueRoto for each
    /// explosion; yunque when stunned. Volume always comes from Preferences.GetFXVolume() divided
    /// by 100.
    /// </summary>
    public AudioClip grito;
    public AudioClip bloqueRoto;
    public AudioClip yunque;
    /// <summary>
    /// These clips are played by name through CrossFade or the animation indexer, so each one must
    /// exist in this object's Animation component under the same name.
    /// </summary>
    public AnimationClip flyIdle;
    public AnimationClip flyGrito;
    public AnimationClip ataqueAbajo;
    public AnimationClip ataqueArriba;
    public AnimationClip flyTaking;
    public AnimationClip aniGrogui;
    /// <summary>
    /// Reset sets none, which turns into volandoDer on the first state-machine tick.
    /// </summary>
    private Estado estado;
    /// <summary>
    /// Yaw in degrees, tracked alongside the real euler angles and moved by the same amounts: 135
    /// when heading +z, 45 when heading -z, 90 while warning, and 90 at the start. The turn code
    /// compares against this value instead of reading eulerAngles back.
    /// </summary>
    private float giro;
    /// <summary>
    /// Counts patrol ends reached; upward scans and the throw only happen once it exceeds 1. It is
    /// cleared on a grab, on an upward warning and by Reset.
    /// </summary>
    private int giros;
    /// <summary>
    /// Radians rolled so far during lanzando. The held object is released at 4.725 and the roll
    /// stops at 6.3.
    /// </summary>
    private float giradoLanzamiento;
    /// <summary>
    /// A negative value means the warning has not begun. Otherwise it is the Time.time at which the
    /// warning ends and the attack starts.
    /// </summary>
    private float startTimeAtaque;
    /// <summary>
    /// Set true by volandoIzq and false by volandoDer. After leaving patrol it tells which way to
    /// turn back to 90 and which patrol direction comes next.
    /// </summary>
    private bool izq;
    /// <summary>
    /// Set when an object is caught in ataqueAbajo. It switches patrol to the carrying animation
    /// and makes patrol ends count toward the throw instead of scanning.
    /// </summary>
    private bool tortugaCogida;
    /// <summary>
    /// The caught object. It is parented to this transform so it moves with the bird until lanzando
    /// releases it.
    /// </summary>
    private GameObject tortuga;
    /// <summary>
    /// Grogui sets it to Time.time + 0.5; the stunned state does nothing until then.
    /// </summary>
    private float timeGrogui;
    /// <summary>
    /// bloque2 is the block handled when z is below 10 and bloque1 otherwise, both in ataqueArriba
    /// and in grogui.
    /// </summary>
    public GameObject bloque1;
    public GameObject bloque2;
    /// <summary>
    /// Moved onto the pushed block and sent Explode. Reset instantiates them from a Resources
    /// prefab when none is assigned.
    /// </summary>
    public GameObject explosive1;
    public GameObject explosive2;
    /// <summary>
    /// Its local x picks the floor of the stunned fall: 18.5 when x is at least -40, otherwise -20,
    /// which is low enough to reach the y &lt; -3 branch.
    /// </summary>
    public GameObject puente;
    /// <summary>
    /// Guards the one-time cry once the body has fallen below y = -3.
    /// </summary>
    private bool muerto;
    /// <summary>
    /// The original parent, kept after unparenting so FixedUpdate can destroy this object once that
    /// parent no longer exists.
    /// </summary>
    private GameObject myParent;
    /// <summary>
    /// Starts giro at 90 to match the initial facing; Reset sets the same value again.
    /// </summary>
    public Kebra()
    {
        this.giro = 90F;
    }
    /// <summary>
    /// Records the start transform, detaches from the parent, looks up mainScript, then calls Reset
    /// before handing this object to mainScript.AddResetableGameObject, so it is registered already
    /// in its starting state.
    /// </summary>
    public virtual void Start()
    {
        this.startPosition = this.transform.position;
        this.startRotation = this.transform.rotation;
        // Unparenting keeps the world position, so later world-space moves are not affected by the
        // former parent's transform.
        this.myParent = this.transform.parent.gameObject;
        this.transform.parent = null;
        // A leading slash makes Find match only a root object named Camera.
        GameObject camObj = GameObject.Find("/Camera");
        if (!camObj)
        {
            Debug.Log("No Camera found");
        }
        else
        {
            this.mainScript = (MainScript)camObj.GetComponent(typeof(MainScript));
            if (!this.mainScript)
            {
                Debug.Log("No MainScript found");
            }
        }
        this.Reset();
        this.mainScript.AddResetableGameObject(this.gameObject);
    }
    /// <summary>
    /// Each tick takes exactly one of three paths: the fall branch below y = -3, the intro timeline
    /// while Time.time &lt; timeToFly + 6.5, or the estado switch.
    /// </summary>
    public virtual void FixedUpdate()
    {
        // Once the body is below y = -3, no movement code runs. The cry plays once, and Victoria
        // is called on every tick until GetVictoria reports true.
        if (!(this.transform.position.y >= -3F))
        {
            if (!this.muerto)
            {
                this.muerto = true;
                this.audio.clip = this.grito;
                this.audio.volume = Preferences.GetFXVolume() / 100F;
                this.audio.Play();
            }
            // The cast assumes mainScript is an IslaBombaScript; with any other MainScript it
            // throws an InvalidCastException.
            if (!((IslaBombaScript)this.mainScript).GetVictoria())
            {
                ((IslaBombaScript)this.mainScript).Victoria();
            }
        }
        else 
        {
            // Unity defers Destroy until the end of the frame, so the rest of this tick still
            // runs.
            if (!this.myParent)
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
            // This branch is also taken before timeToFly; then only the idle animation and the
            // oldPos update run.
            if (!(Time.time >= (this.timeToFly + 6.5F)))
            {
                if (!(Time.time <= this.timeToFly) && !(Time.time >= (this.timeToFly + 4F)))
                {
                    Vector3 position = this.transform.position;
                    // Rises from startPosition.y by 18·sin(0.395·t) for t from 0 to 4 s. At t = 2
                    // the offset is 18·sin(0.79) ≈ 12.8. At t = 4, sin(1.58) ≈ 1, so the rise ends
                    // near the full 18 units.
                    position.y = this.startPosition.y + (Mathf.Sin((Time.time - this.timeToFly) * 0.395F) * 18F);
                    this.transform.position = position;
                }
                // Cry window from 2.7 to 3.5 s. isPlaying keeps the clip from restarting every
                // tick, and speed is set back to 1 because the warnings raise it to 1.75.
                if (!(Time.time <= (this.timeToFly + 2.7F)) && !(Time.time >= (this.timeToFly + 3.5F)))
                {
                    if (!this.audio.isPlaying)
                    {
                        this.audio.clip = this.grito;
                        this.audio.volume = Preferences.GetFXVolume() / 100F;
                        this.audio.Play();
                    }
                    this.animation[this.flyGrito.name].speed = 1F;
                    this.animation.CrossFade(this.flyGrito.name, 0.1F);
                }
                else if (!(Time.time >= (this.timeToFly + 4.5F)))
                {
                    // Reached outside the cry window and before 4.5 s. oldPos keeps following the
                    // position so the glide starts where the rise left off.
                    this.animation.CrossFade(this.flyIdle.name);
                    this.oldPos = this.transform.position;
                }
                // Glide from 4.5 to 6 s: scale goes from 1.25 to 1 over 1.5 s while position moves
                // in two 0.75 s legs through a fixed waypoint. At glideTime 0.375 the scale is
                // 1.1875 and the body is halfway along the first leg. From 6 to 6.5 s nothing is
                // written.
                if (!(Time.time <= (this.timeToFly + 4.5F)) && !(Time.time >= (this.timeToFly + 6F)))
                {
                    float glideTime = Time.time - (this.timeToFly + 4.5F);
                    float scale = Mathf.Lerp(1.25F, 1F, glideTime / 1.5F);
                    this.transform.localScale = new Vector3(scale, scale, scale);
                    if (!(glideTime >= 0.75F))
                    {
                        // The first leg runs from oldPos to the waypoint. The second leg moves 12
                        // units along -x and 2 up, ending at y 28.28427, the same height subiendo
                        // and bajando return to.
                        this.transform.position = Vector3.Lerp(this.oldPos, new Vector3(-35.28261F, 26.28427F, 9.56494F), glideTime / 0.75F);
                    }
                    else 
                    {
                        this.transform.position = Vector3.Lerp(new Vector3(-35.28261F, 26.28427F, 9.56494F), new Vector3(-47.28261F, 28.28427F, 9.56494F), (glideTime - 0.75F) / 0.75F);
                    }
                }
            }
            else 
            {
                // Reached only after timeToFly + 6.5.
                switch (this.estado)
                {
                    case Estado.none:
                        {
                            // none lasts one tick and starts the patrol heading -z.
                            this.estado = Estado.volandoDer;
                            break;
                        }
                    // Patrols toward +z at 4 units/s up to z = 17.8 while turning yaw at 250°/s
                    // until giro is 135. The second check turns back any overshoot: giro 132 with
                    // deltaTime 0.02 adds 5° to reach 137, then applies -2° and sets giro to 135.
                    case Estado.volandoIzq:
                        {
                            if (this.tortugaCogida)
                            {
                                this.animation.CrossFade(this.flyTaking.name);
                            }
                            else 
                            {
                                this.animation.CrossFade(this.flyIdle.name);
                            }
                            this.izq = true;
                            if (!(this.transform.position.z >= 17.8F))
                            {
                                Vector3 position = this.transform.position;
                                position.z = this.transform.position.z + (Time.deltaTime * 4F);
                                this.transform.position = position;
                                if (!(this.giro >= 135F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y + (Time.deltaTime * 250F);
                                    this.transform.eulerAngles = angles;
                                    this.giro += Time.deltaTime * 250F;
                                }
                                if (!(this.giro <= 135F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y + (135F - this.giro);
                                    this.transform.eulerAngles = angles;
                                    this.giro = 135F;
                                }
                            }
                            else if (!this.tortugaCogida)
                            {
                                // Radius-2 sphere cast 10 units downward. The first collider whose
                                // name starts with "t" starts the downward warning, and
                                // startTimeAtaque = -1 makes the warning begin on the next tick.
                                RaycastHit[] hits = Physics.SphereCastAll(this.transform.position, 2F, -Vector3.up, 10F);
                                for (int i = 0; i < hits.Length; i++)
                                {
                                    if (hits[i].collider.gameObject.name.StartsWith("t"))
                                    {
                                        Debug.Log("Tortuga localizada");
                                        this.estado = Estado.avisandoAbajo;
                                        this.startTimeAtaque = -1F;
                                        break;
                                    }
                                }
                                if (this.estado != Estado.avisandoAbajo)
                                {
                                    // Upward scans only start from the third patrol end: giros
                                    // goes 0→1 on the first end and 1→2 on the second, and on the
                                    // third, 2 > 1 lets the scan run.
                                    if (this.giros > 1)
                                    {
                                        // Looks 10 units up for colliders whose names start with
                                        // any of these four prefixes. A hit starts the upward
                                        // warning and clears giros, so two more plain turns follow
                                        // before the next upward scan.
                                        RaycastHit[] hits2 = Physics.SphereCastAll(this.transform.position, 2F, Vector3.up, 10F);
                                        for (int j = 0; j < hits2.Length; j++)
                                        {
                                            if (hits2[j].collider.gameObject.name.StartsWith("peng") || hits2[j].collider.gameObject.name.StartsWith("con") || hits2[j].collider.gameObject.name.StartsWith("bom") || hits2[j].collider.gameObject.name.StartsWith("Plo"))
                                            {
                                                Debug.Log("Arriba hay cochas");
                                                this.estado = Estado.avisandoArriba;
                                                this.startTimeAtaque = -1F;
                                                this.giros = 0;
                                                break;
                                            }
                                        }
                                        if (this.estado != Estado.avisandoArriba)
                                        {
                                            // No target either way: the bird turns around and
                                            // counts the end.
                                            this.estado = Estado.volandoDer;
                                            this.giros++;
                                        }
                                    }
                                    else 
                                    {
                                        this.giros++;
                                        this.estado = Estado.volandoDer;
                                    }
                                }
                            }
                            else 
                            {
                                this.estado = Estado.volandoDer;
                                this.giros++;
                                if (this.giros > 1)
                                {
                                    this.giradoLanzamiento = 0;
                                    this.estado = Estado.lanzando;
                                    this.mainScript.zoomOut(new Vector3(-83.81722F, 33.49393F, 12.37516F));
                                    this.mainScript.BackToZoomDelayed();
                                    this.estado = Estado.lanzando;
                                }
                            }
                            break;
                        }
                    // Mirror of volandoIzq: heads toward -z at 4 units/s down to z = 4.08 and
                    // turns yaw until giro is 45. At the end it scans or counts toward the throw,
                    // then switches to volandoIzq.
                    case Estado.volandoDer:
                        {
                            if (this.tortugaCogida)
                            {
                                this.animation.CrossFade(this.flyTaking.name);
                            }
                            else 
                            {
                                this.animation.CrossFade(this.flyIdle.name);
                            }
                            this.izq = false;
                            if (!(this.transform.position.z <= 4.08F))
                            {
                                Vector3 position = this.transform.position;
                                position.z = this.transform.position.z - (Time.deltaTime * 4F);
                                this.transform.position = position;
                                if (!(this.giro <= 45F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y - (Time.deltaTime * 250F);
                                    this.transform.eulerAngles = angles;
                                    this.giro -= Time.deltaTime * 250F;
                                }
                                if (!(this.giro >= 45F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y + (45F - this.giro);
                                    this.transform.eulerAngles = angles;
                                    this.giro = 45F;
                                }
                            }
                            else if (!this.tortugaCogida)
                            {
                                RaycastHit[] hits = Physics.SphereCastAll(this.transform.position, 2F, -Vector3.up, 10F);
                                for (int i = 0; i < hits.Length; i++)
                                {
                                    if (hits[i].collider.gameObject.name.StartsWith("t"))
                                    {
                                        Debug.Log("Tortuga localizada");
                                        this.estado = Estado.avisandoAbajo;
                                        this.startTimeAtaque = -1F;
                                        break;
                                    }
                                }
                                if (this.estado != Estado.avisandoAbajo)
                                {
                                    if (this.giros > 1)
                                    {
                                        RaycastHit[] hits2 = Physics.SphereCastAll(this.transform.position, 2F, Vector3.up, 10F);
                                        for (int j = 0; j < hits2.Length; j++)
                                        {
                                            if (hits2[j].collider.gameObject.name.StartsWith("peng") || hits2[j].collider.gameObject.name.StartsWith("con") || hits2[j].collider.gameObject.name.StartsWith("bom") || hits2[j].collider.gameObject.name.StartsWith("Plo"))
                                            {
                                                Debug.Log("Arriba hay cochas");
                                                this.estado = Estado.avisandoArriba;
                                                this.startTimeAtaque = -1F;
                                                this.giros = 0;
                                                break;
                                            }
                                        }
                                        if (this.estado != Estado.avisandoArriba)
                                        {
                                            this.estado = Estado.volandoIzq;
                                            this.giros++;
                                        }
                                    }
                                    else 
                                    {
                                        this.giros++;
                                        this.estado = Estado.volandoIzq;
                                    }
                                }
                            }
                            else 
                            {
                                this.estado = Estado.volandoIzq;
                                this.giros++;
                                if (this.giros > 1)
                                {
                                    this.giradoLanzamiento = 0;
                                    this.mainScript.zoomOut(new Vector3(-83.81722F, 33.49393F, 12.37516F));
                                    this.mainScript.BackToZoomDelayed();
                                    this.estado = Estado.lanzando;
                                }
                            }
                            break;
                        }
                    // Turns giro to 90 from whichever side izq shows: down from 135 after
                    // volandoIzq, up from 45 after volandoDer, each with the same overshoot
                    // correction. The turn keeps running during the warning.
                    case Estado.avisandoAbajo:
                        {
                            if (this.izq)
                            {
                                if (!(this.giro <= 90F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y - (Time.deltaTime * 250F);
                                    this.transform.eulerAngles = angles;
                                    this.giro -= Time.deltaTime * 250F;
                                }
                                if (!(this.giro >= 90F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y + (90F - this.giro);
                                    this.transform.eulerAngles = angles;
                                    this.giro = 90F;
                                }
                            }
                            else 
                            {
                                if (!(this.giro >= 90F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y + (Time.deltaTime * 250F);
                                    this.transform.eulerAngles = angles;
                                    this.giro += Time.deltaTime * 250F;
                                }
                                if (!(this.giro <= 90F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y + (90F - this.giro);
                                    this.transform.eulerAngles = angles;
                                    this.giro = 90F;
                                }
                            }
                            // On the first warning tick it plays the cry, runs flyGrito at 1.75
                            // speed, zooms the camera and schedules the attack 1.7 s later. Later
                            // ticks only wait for that time.
                            if (!(this.startTimeAtaque >= 0F))
                            {
                                this.audio.clip = this.grito;
                                this.audio.volume = Preferences.GetFXVolume() / 100F;
                                this.audio.Play();
                                this.animation[this.flyGrito.name].speed = 1.75F;
                                this.animation.CrossFade(this.flyGrito.name);
                                this.startTimeAtaque = Time.time + 1.7F;
                                this.mainScript.zoomOut(new Vector3(-83.81722F, 33.49393F, 12.37516F));
                                this.mainScript.BackToZoomDelayed();
                            }
                            else if (!(Time.time <= this.startTimeAtaque))
                            {
                                this.animation.CrossFade(this.ataqueAbajo.name);
                                this.estado = Estado.ataqueAbajo;
                            }
                            break;
                        }
                    // Uses the same turn and 1.7 s warning as avisandoAbajo, ending in the upward
                    // attack.
                    case Estado.avisandoArriba:
                        {
                            if (this.izq)
                            {
                                if (!(this.giro <= 90F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y - (Time.deltaTime * 250F);
                                    this.transform.eulerAngles = angles;
                                    this.giro -= Time.deltaTime * 250F;
                                }
                                if (!(this.giro >= 90F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y + (90F - this.giro);
                                    this.transform.eulerAngles = angles;
                                    this.giro = 90F;
                                }
                            }
                            else 
                            {
                                if (!(this.giro >= 90F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y + (Time.deltaTime * 250F);
                                    this.transform.eulerAngles = angles;
                                    this.giro += Time.deltaTime * 250F;
                                }
                                if (!(this.giro <= 90F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y + (90F - this.giro);
                                    this.transform.eulerAngles = angles;
                                    this.giro = 90F;
                                }
                            }
                            if (!(this.startTimeAtaque >= 0F))
                            {
                                this.audio.clip = this.grito;
                                this.audio.volume = Preferences.GetFXVolume() / 100F;
                                this.audio.Play();
                                this.animation[this.flyGrito.name].speed = 1.75F;
                                this.animation.CrossFade(this.flyGrito.name);
                                this.startTimeAtaque = Time.time + 1.7F;
                                this.mainScript.zoomOut(new Vector3(-83.81722F, 33.49393F, 12.37516F));
                                this.mainScript.BackToZoomDelayed();
                            }
                            else if (!(Time.time <= this.startTimeAtaque))
                            {
                                this.animation.CrossFade(this.ataqueArriba.name);
                                this.estado = Estado.ataqueArriba;
                            }
                            break;
                        }
                    // Dives at 10 units/s to y = 21, then scans once with radius 1. That is
                    // narrower than the radius-2 scan that started the dive, so a detected object
                    // can still be missed. Either way the bird climbs back through subiendo.
                    case Estado.ataqueAbajo:
                        {
                            if (!(this.transform.position.y <= 21F))
                            {
                                Vector3 position = this.transform.position;
                                position.y = this.transform.position.y - (Time.deltaTime * 10F);
                                this.transform.position = position;
                            }
                            else 
                            {
                                RaycastHit[] hits = Physics.SphereCastAll(this.transform.position, 1F, -Vector3.up, 10F);
                                for (int i = 0; i < hits.Length; i++)
                                {
                                    if (hits[i].collider.gameObject.name.StartsWith("t"))
                                    {
                                        // Parenting makes the caught object follow the bird. giros
                                        // is cleared so two patrol ends pass before the throw.
                                        hits[i].collider.transform.parent = this.transform;
                                        this.tortuga = hits[i].collider.gameObject;
                                        this.tortugaCogida = true;
                                        ((Turtle)this.tortuga.GetComponent(typeof(Turtle))).TakeByBird();
                                        this.giros = 0;
                                        break;
                                    }
                                }
                                if (!this.tortugaCogida)
                                {
                                    this.animation.CrossFade(this.flyIdle.name);
                                }
                                else 
                                {
                                    this.animation.CrossFade(this.flyTaking.name);
                                }
                                this.estado = Estado.subiendo;
                            }
                            break;
                        }
                    // Climbs at 25 units/s to y = 41, and between y = 30 and 41 pushes the block
                    // on its side up at the same rate if that block is active. Starting from
                    // 28.28427, it reaches 30 after about 0.07 s, 38 after 0.39 s and 41 after
                    // 0.51 s, so the block moves about 11 units.
                    case Estado.ataqueArriba:
                        {
                            if (!(this.transform.position.y >= 41F))
                            {
                                Vector3 position = this.transform.position;
                                position.y = this.transform.position.y + (Time.deltaTime * 25F);
                                this.transform.position = position;
                                if (!(this.transform.position.y <= 30F))
                                {
                                    if (!(this.transform.position.z >= 10))
                                    {
                                        if (this.bloque2.activeSelf)
                                        {
                                            Vector3 bloque2Position = this.bloque2.transform.position;
                                            bloque2Position.y = this.bloque2.transform.position.y + (Time.deltaTime * 25F);
                                            this.bloque2.transform.position = bloque2Position;
                                            // Above y = 38 the explosive is placed on the block,
                                            // activated and sent Explode. This repeats on every
                                            // tick above 38 for as long as the block stays active.
                                            if (!(this.transform.position.y <= 38F))
                                            {
                                                this.explosive2.transform.position = this.bloque2.transform.position;
                                                this.explosive2.SetActive(true);
                                                this.explosive2.SendMessage("Explode");
                                                this.audio.clip = this.bloqueRoto;
                                                this.audio.volume = Preferences.GetFXVolume() / 100F;
                                                this.audio.Play();
                                            }
                                        }
                                    }
                                    else 
                                    {
                                        if (this.bloque1.activeSelf)
                                        {
                                            Vector3 bloque1Position = this.bloque1.transform.position;
                                            bloque1Position.y = this.bloque1.transform.position.y + (Time.deltaTime * 25F);
                                            this.bloque1.transform.position = bloque1Position;
                                        }
                                        // Same explosion as for bloque2. The active check is
                                        // repeated here because this step is not nested under the
                                        // push.
                                        if (this.bloque1.activeSelf && !(this.transform.position.y <= 38F))
                                        {
                                            this.explosive1.transform.position = this.bloque1.transform.position;
                                            this.explosive1.SetActive(true);
                                            this.explosive1.SendMessage("Explode");
                                            this.audio.clip = this.bloqueRoto;
                                            this.audio.volume = Preferences.GetFXVolume() / 100F;
                                            this.audio.Play();
                                        }
                                    }
                                }
                                this.animation.CrossFade(this.ataqueArriba.name);
                            }
                            else 
                            {
                                // At y = 41 the bird descends back to patrol height through
                                // bajando.
                                this.estado = Estado.bajando;
                            }
                            break;
                        }
                    // Climbs at 5 units/s back to patrol height 28.28427, then heads away from the
                    // side it was on. From the dive floor of 21 this takes about 1.46 s.
                    case Estado.subiendo:
                        {
                            if (!(this.transform.position.y >= 28.28427F))
                            {
                                Vector3 position = this.transform.position;
                                position.y = this.transform.position.y + (Time.deltaTime * 5F);
                                this.transform.position = position;
                            }
                            else if (this.izq)
                            {
                                this.estado = Estado.volandoDer;
                            }
                            else 
                            {
                                this.estado = Estado.volandoIzq;
                            }
                            break;
                        }
                    // Descends at 5 units/s from the top of the upward attack to patrol height,
                    // about 2.5 s from y = 41, then resumes patrol in the opposite direction.
                    case Estado.bajando:
                        {
                            this.animation.CrossFade(this.flyIdle.name);
                            if (!(this.transform.position.y <= 28.28427F))
                            {
                                Vector3 position = this.transform.position;
                                position.y = this.transform.position.y - (Time.deltaTime * 5F);
                                this.transform.position = position;
                            }
                            else if (this.izq)
                            {
                                this.estado = Estado.volandoDer;
                            }
                            else 
                            {
                                this.estado = Estado.volandoIzq;
                            }
                            break;
                        }
                    // Waits 0.5 s after Grogui. Then each tick lowers the block on its side toward
                    // y = 36.5174 at 5 units/s and drops the body at 25 units/s toward the floor
                    // chosen by puente.
                    case Estado.grogui:
                        {
                            if (!(Time.time <= this.timeGrogui))
                            {
                                if (!(this.transform.position.z >= 10))
                                {
                                    if (this.bloque2.activeSelf)
                                    {
                                        if (!(this.bloque2.transform.position.y <= 36.5174F))
                                        {
                                            Vector3 bloque2Position = this.bloque2.transform.position;
                                            bloque2Position.y = this.bloque2.transform.position.y - (Time.deltaTime * 5F);
                                            this.bloque2.transform.position = bloque2Position;
                                        }
                                    }
                                }
                                else 
                                {
                                    if (this.bloque1.activeSelf)
                                    {
                                        if (!(this.bloque1.transform.position.y <= 36.5174F))
                                        {
                                            Vector3 bloque1Position = this.bloque1.transform.position;
                                            bloque1Position.y = this.bloque1.transform.position.y - (Time.deltaTime * 5F);
                                            this.bloque1.transform.position = bloque1Position;
                                        }
                                    }
                                }
                                this.animation.CrossFade(this.aniGrogui.name);
                                // With the -20 floor the body passes y = -3, so the fall branch at
                                // the top of FixedUpdate takes over and this state stops running.
                                if (!(this.transform.position.y <= (this.puente.transform.localPosition.x >= -40 ? 18.5F : -20F)))
                                {
                                    Vector3 position = this.transform.position;
                                    position.y = this.transform.position.y - (Time.deltaTime * 25F);
                                    this.transform.position = position;
                                }
                                // The animation time, not a timer, decides when the stun ends.
                                // Past 5 s the bird climbs back through subiendo.
                                if (!(this.animation[this.aniGrogui.name].time <= 5F))
                                {
                                    this.animation.CrossFade(this.flyIdle.name);
                                    this.estado = Estado.subiendo;
                                }
                            }
                            break;
                        }
                    // First turns back to face along z: giro goes down to 45 when izq is true, up
                    // to 135 otherwise. golpeado becomes true only once the turn is done, either
                    // by the clamp on this tick or because giro already equals the target.
                    case Estado.lanzando:
                        {
                            var golpeado = false;
                            if (this.izq)
                            {
                                if (!(this.giro <= 45F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y - (Time.deltaTime * 250F);
                                    this.transform.eulerAngles = angles;
                                    this.giro -= Time.deltaTime * 250F;
                                }
                                if (!(this.giro >= 45F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y + (45F - this.giro);
                                    this.transform.eulerAngles = angles;
                                    this.giro = 45F;
                                    golpeado = true;
                                }
                                // The exact comparison works because the clamp assigns the same
                                // literal.
                                if (this.giro == 45F)
                                {
                                    golpeado = true;
                                }
                            }
                            else 
                            {
                                if (!(this.giro >= 135F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y + (Time.deltaTime * 250F);
                                    this.transform.eulerAngles = angles;
                                    this.giro += Time.deltaTime * 250F;
                                }
                                if (!(this.giro <= 135F))
                                {
                                    Vector3 angles = this.transform.eulerAngles;
                                    angles.y = this.transform.eulerAngles.y + (135F - this.giro);
                                    this.transform.eulerAngles = angles;
                                    this.giro = 135F;
                                    golpeado = true;
                                }
                                if (this.giro == 135F)
                                {
                                    golpeado = true;
                                }
                            }
                            if (golpeado)
                            {
                                // Release happens at three quarters of the roll, 4.725 of 6.3 rad.
                                // The object is moved to a fixed x and given a z velocity of -20
                                // when izq is true, or 20 otherwise.
                                if (this.tortugaCogida && !(this.giradoLanzamiento < 4.725F))
                                {
                                    this.tortugaCogida = false;
                                    ((Turtle)this.tortuga.GetComponent(typeof(Turtle))).UnTakeByBird();
                                    Vector3 tortugaPosition = this.tortuga.transform.position;
                                    tortugaPosition.x = -47.23459F;
                                    this.tortuga.transform.position = tortugaPosition;
                                    if (this.izq)
                                    {
                                        Vector3 tortugaVelocity = this.tortuga.rigidbody.velocity;
                                        tortugaVelocity.z = -20F;
                                        this.tortuga.rigidbody.velocity = tortugaVelocity;
                                    }
                                    else 
                                    {
                                        Vector3 tortugaVelocity = this.tortuga.rigidbody.velocity;
                                        tortugaVelocity.z = 20F;
                                        this.tortuga.rigidbody.velocity = tortugaVelocity;
                                    }
                                }
                                // Rolls around its own right axis at 7.5 rad/s. With deltaTime
                                // 0.02 that is 0.15 rad, about 8.6°, per tick, so release comes
                                // after 32 ticks and the clamp after around 42. The inequality
                                // turns false once the clamp has assigned exactly 6.3F.
                                if (this.giradoLanzamiento != 6.3F)
                                {
                                    // The angle is given in degrees, hence Rad2Deg. Using
                                    // transform.right with Space.World rotates about the current
                                    // right axis as seen in world space.
                                    this.transform.Rotate(this.transform.right, -7.5F * Time.deltaTime * Mathf.Rad2Deg, Space.World);
                                    this.giradoLanzamiento += 7.5F * Time.deltaTime;
                                    // Past 6.3 rad the overshoot, in degrees, is turned back and
                                    // the counter clamped. 360.9634 is 6.3 rad expressed in degrees.
                                    if (!(this.giradoLanzamiento <= 6.3F))
                                    {
                                        this.transform.Rotate(this.transform.right, this.giradoLanzamiento * Mathf.Rad2Deg - 360.9634F, Space.World);
                                        this.giradoLanzamiento = 6.3F;
                                    }
                                }
                                else if (this.izq)
                                {
                                    this.estado = Estado.volandoDer;
                                }
                                else 
                                {
                                    this.estado = Estado.volandoIzq;
                                }
                                Debug.Log(this.giradoLanzamiento);
                            }
                            break;
                        }
                }
            }
        }
    }
    /// <summary>
    /// Only an object named exactly Plomo whose position is higher than the bird's stuns it.
    /// Contact at the same height or from below is ignored.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Plomo")
        {
            if (!(collision.transform.position.y <= this.transform.position.y))
            {
                this.Grogui();
            }
        }
    }
    /// <summary>
    /// Ignored while already stunned, so repeated hits neither replay the sound nor push back
    /// timeGrogui.
    /// </summary>
    public virtual void Grogui()
    {
        if (this.estado != Estado.grogui)
        {
            Debug.Log("Kebra Grogui!!!");
            this.estado = Estado.grogui;
            this.audio.clip = this.yunque;
            this.audio.volume = Preferences.GetFXVolume() / 100F;
            this.audio.Play();
            this.timeGrogui = Time.time + 0.5F;
        }
    }
    /// <summary>
    /// Restores the starting state and restarts the intro timeline 2 s from now. The scale of 1.25
    /// set here is what the glide shrinks back to 1.
    /// </summary>
    public virtual void Reset()
    {
        this.muerto = false;
        // Explosives are instantiated from the Prefabs/Explosive resource only when none is
        // assigned, so repeated resets reuse the same two.
        if (this.explosive1 == null)
        {
            this.explosive1 = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Explosive")) as GameObject;
        }
        if (this.explosive2 == null)
        {
            this.explosive2 = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Explosive")) as GameObject;
        }
        this.bloque1.SetActive(true);
        this.bloque2.SetActive(true);
        this.explosive1.name = "Explosive1";
        this.explosive2.name = "Explosive2";
        // Only the local z of each block is written here.
        Vector3 bloque1Position = this.bloque1.transform.localPosition;
        bloque1Position.z = 22.5174F;
        this.bloque1.transform.localPosition = bloque1Position;
        Vector3 bloque2Position = this.bloque2.transform.localPosition;
        bloque2Position.z = 22.5174F;
        this.bloque2.transform.localPosition = bloque2Position;
        this.giros = 0;
        this.giro = 90F;
        this.tortugaCogida = false;
        // Uses Play rather than CrossFade, so the idle clip starts at once instead of blending
        // from whatever was playing.
        this.animation.Play(this.flyIdle.name);
        this.transform.position = this.startPosition;
        this.transform.rotation = this.startRotation;
        // Time.time + 2 delays the timeline. Until then FixedUpdate only plays the idle animation
        // and records oldPos.
        this.timeToFly = Time.time + 2F;
        this.transform.localScale = new Vector3(1.25F, 1.25F, 1.25F);
        this.estado = Estado.none;
    }
}
