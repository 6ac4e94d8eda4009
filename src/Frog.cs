/*
 * Drives a frog obstacle in one of two hop patterns chosen by tipoSalto: a ground frog that
 * bounces in place on a fixed arc, or a frog that hops back and forth between the two pads
 * nenufar1 and nenufar2. Awake finds the MainScript on the root Camera object, and Update reads it
 * each frame for the time of day, the defeat flag, the explosion point and the level number. Start
 * places the frog and resets its timers, animations, layer and physics flags, and Reset runs Start
 * again. A hop begins only after pausa1 seconds have passed since startTime, and each landing
 * resets startTime.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Frog : MonoBehaviour
{
    public LayerMask layerMask;
    /// <summary>
    /// Turning toward rotationTarget is timed from rotationStartTime and scaled by rotationLength,
    /// which is the angle in degrees still left to turn when the target was last set.
    /// </summary>
    private float rotationStartTime;
    private float rotationLength;
    /// <summary>
    /// The heading the frog is turning toward. It changes only in the pad pattern, when _direction
    /// asks for a heading more than 3 degrees away from it.
    /// </summary>
    private Quaternion rotationTarget = Quaternion.identity;
    private bool debug = true;

    public GameObject mainCamera;
    private MainScript mainScript;
    public AudioClip sonidoSalto;
    /// <summary>
    /// True while a hop is under way. The idle branch of each pattern checks for a new hop only
    /// while this is false.
    /// </summary>
    private bool saltando = false;
    
    public FrogDirection _direction;
    public FrogDirection _startDirection;

    public AnimationClip animIdle;
    public AnimationClip animJump;

    public TipoSaltos tipoSalto;
    public GameObject nenufar1;
    public GameObject nenufar2;
    /// <summary>
    /// pausa1 is the wait before every hop. Start adds pausa2 once, so it delays only the first
    /// hop.
    /// </summary>
    public float pausa1;
    public float pausa2;
    private float startTime;
    /// <summary>
    /// Phase of the pad cycle: 0 hops to nenufar2, 1 jumps and spins in place on nenufar2, 2 hops
    /// back to nenufar1, 3 jumps and spins on nenufar1, and then the cycle returns to 0.
    /// </summary>
    private int estado = 0;
    /// <summary>
    /// The 1000 values mark the origin as not yet recorded. Start records the real position only
    /// while yOrigin is above 500, so later calls through Reset return the frog to the first
    /// recorded spot.
    /// </summary>
    private float xOrigin = 1000;
    private float yOrigin = 1000;
    private float zOrigin = 1000;
    /// <summary>
    /// The layer the frog had at Awake. Start restores it, which undoes the move to layer 19 made
    /// on defeat.
    /// </summary>
    private int originalLayer;

    public Material frogDayMat;
    public Material frogNightMat;
    /// <summary>
    /// The last time of day applied to the mesh. Awake seeds it with Night, so the first Update
    /// swaps the material unless MainScript already reports Night.
    /// </summary>
    private GroundScript.TimeOfDay timeOfDay;

    public virtual void Reset()
    {
        Debug.Log("Reset de Rana");
        // Restores the facing the frog had at its last Start; Start then records that facing
        // again.
        this._direction = _startDirection;

        // On level 19 the frog may not move along x or rotate. The defeat branch of Update lifts
        // these constraints.
        if (mainScript.level == 19)
            rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
        Start();
    }

    public virtual void Awake()
    {
        timeOfDay = GroundScript.TimeOfDay.Night;

        // The leading slash limits Find to a root object named Camera.
        mainCamera = GameObject.Find("/Camera");
        if (!mainCamera)
        {
            Debug.Log("No Camera found");
        }
        else if (!mainScript)
        {
            mainScript = (MainScript)mainCamera.GetComponent(typeof(MainScript));
            if (!mainScript)
                Debug.Log("No MainScript found");
        }

        originalLayer = gameObject.layer;
    }

    public virtual void Start()
    {
        _startDirection = _direction;
        // A pad frog is set on nenufar1, 1.5 units above the pad's pivot, and is parented to the
        // pad so it moves with it.
        if (tipoSalto == TipoSaltos.Nenufar)
        {
            Vector3 pos = transform.position;
            pos.z = nenufar1.transform.position.z;
            pos.x = nenufar1.transform.position.x;
            transform.position = pos;
            pos = transform.position;
            pos.y = nenufar1.transform.position.y + 1.5f;
            transform.position = pos;
            this.transform.parent = nenufar1.transform;
        }
        else
        {
            // First call only: record the origin and detach the frog from any parent.
            if (yOrigin > 500)
            {
                xOrigin = transform.position.x;
                yOrigin = transform.position.y;
                zOrigin = transform.position.z;
                Debug.Log(yOrigin);
                Debug.Log(zOrigin);
                this.transform.parent = null;
            }

            // Every call, including calls through Reset, puts the ground frog back at its recorded
            // origin with world rotation zero.
            Vector3 pos2 = transform.position;
            pos2.y = yOrigin;
            transform.position = pos2;
            Vector3 pos22 = transform.position;
            pos22.z = zOrigin;
            pos22.x = xOrigin;
            transform.position = pos22;
            transform.rotation = Quaternion.Euler(Vector3.zero); 

        }
        // The idle clip loops. The jump clip holds its last frame until a crossfade replaces it.
        animation[animIdle.name].wrapMode = WrapMode.Loop;
        animation[animJump.name].wrapMode = WrapMode.ClampForever;
        animation.Play(animIdle.name);
        estado = 0;
        // The first hop waits pausa2 + pausa1 seconds, for example 1 + 2 = 3 s. Later hops wait
        // only pausa1.
        startTime = Time.time + pausa2;
		saltando = false;
        rotationTarget = transform.rotation;
        gameObject.layer = originalLayer;
        // Frogs on layer 29 keep their physics settings here, and Update switches them between
        // kinematic and non-kinematic around each hop. All other frogs are made kinematic without
        // gravity and are placed directly by Update.
        if (originalLayer != 29)
        {
            rigidbody.isKinematic = true;
            rigidbody.useGravity = false;
        }
    }

    public virtual void Update()
    {
        // The first material of the RanaMesh child is swapped only when the time of day changes:
        // Day and Sunset get the day material, and any other value gets the night material. The
        // array is written back because Renderer.materials returns a copy.
        if (timeOfDay != mainScript.GetTimeOfDay())
        {
            GameObject mesh = transform.Find("RanaMesh").gameObject;

            var materials = mesh.transform.renderer.materials;
            if (mainScript.GetTimeOfDay() == GroundScript.TimeOfDay.Day || mainScript.GetTimeOfDay()== GroundScript.TimeOfDay.Sunset)
                materials[0] = frogDayMat;
            else
                materials[0] = frogNightMat;
            mesh.transform.renderer.materials = materials;

            timeOfDay = mainScript.GetTimeOfDay();
        }
        if (mainScript.derrota)
        {
            // Once defeated, the frog becomes a free rigidbody on layer 19, thrown along z away
            // from the explosion and spinning, once; gravity then bends its flight.
            if (mainScript.explosition != Vector3.zero && gameObject.layer != 19)
            {
                rigidbody.isKinematic = false;
                rigidbody.useGravity = true;
                gameObject.layer = 19;
                // On level 19, Reset froze x movement and rotation. Freeing them lets the throw
                // and the spin act on every axis.
                if (mainScript.level == 19)
                    rigidbody.constraints = RigidbodyConstraints.None;

                if (mainScript.GetExplosition().z <= transform.position.z)
                    rigidbody.velocity = new Vector3(-10, 15, 5);
                else
                    rigidbody.velocity = new Vector3(-10, 15, -5);

                rigidbody.angularVelocity = new Vector3(10, 20, 10);
                rigidbody.useGravity = true;
                animation.CrossFade(animJump.name);
            }
        }

        // Once on layer 19 the frog is left to physics and runs no hop logic until Start restores
        // its layer.
        if (gameObject.layer == 19)
            return;

        if (tipoSalto == TipoSaltos.Nenufar)
        {
            // Destroy takes effect after this frame's updates, so the frame ends here.
            if (nenufar1 == null)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
                return;
            }
        }
        switch (tipoSalto)
        {
            case TipoSaltos.Suelo:
                {
                    // Layer 29 frogs are held at z 17 or beyond, and their z velocity is zeroed
                    // whenever they are pushed back.
                    if (originalLayer == 29)
                    {
                        if (transform.position.z < 17)
                        {
                            Vector3 pos = transform.position;
                            pos.z = 17;
                            transform.position = pos;
                            Vector3 vel = rigidbody.velocity;
                            vel.z = 0;
                            rigidbody.velocity = vel;
                        }
                    }

                    if (!saltando)
                    {
                        animation.CrossFade(animIdle.name);
                        if (originalLayer == 29)
                            rigidbody.isKinematic = false;
                        if (Time.time >= startTime + pausa1)
                        {
                            // A hop starts only once the frog has nearly stopped along z, below
                            // 0.25 units per second.
                            if (Mathf.Abs(rigidbody.velocity.z) < 0.25f)
                            {
                                saltando = true;
                                audio.volume = 0.6f * (Preferences.GetFXVolume() / 100.0f);
                                audio.Play();
                                animation[animJump.name].speed = 3;
                                animation.clip = animJump;
                                animation.Play();
                            }
                            else
                            {
                                // While the hop waits for that, startTime moves forward with the
                                // clock. When the hop does start, the arc time below then begins
                                // near zero instead of skipping ahead by the time spent waiting.
                                startTime += Time.deltaTime;

                            }
                        }
                    }
                    else
                    {
                        if (originalLayer == 29)
                            rigidbody.isKinematic = true;
                        // Hop time is counted from the moment the pause ended, not from the moment
                        // saltando was set.
                        float t = Time.time - (startTime + pausa1);

                        if (t < 1.0f)
                        {
                            // The arc lasts one second and peaks 5 units above yOrigin at t = 0.5.
                            // At t = 0 and t = 1 it gives 5 - 21 * 0.25 = -0.25, so the hop begins
                            // and ends just below the origin until the landing step sets y back to
                            // yOrigin.
                            float py = -21.0f * Mathf.Pow(t - 0.5f, 2) + 5;
                            Vector3 pos = transform.position;
                            pos.y = yOrigin + py;
                            transform.position = pos;
                            if (t > 0.75f)
                                animation.CrossFade(animIdle.name);
                        }
                        else
                        {
                            // Landing restarts the pause from now.
                            saltando = false;
                            startTime = Time.time;
                            Vector3 pos2 = transform.position;
                            pos2.y = yOrigin;
                            transform.position = pos2;
                        }
                    }
                    break;
                }
            case TipoSaltos.Nenufar:
                {
                    if (!saltando)
                    {
                        animation.CrossFade(animIdle.name);
                        // startTime is reset when the hop begins, so the crossing and jump timers
                        // below start at zero.
                        if (Time.time > startTime + pausa1)
                        {
                            saltando = true;
                            transform.parent = null;
                            animation[animJump.name].speed = 3;
                            animation.clip = animJump;
                            animation.Play();
                            startTime = Time.time;
                            // Volume scales with the FX preference, read as 0 to 100. For example,
                            // 50 gives 0.6 * 0.5 = 0.3.
                            audio.volume = 0.6f * (Preferences.GetFXVolume() / 100.0f);
                            audio.Play();
                        }
                    }
                    else
                    {
                        switch (estado)
                        {
                            case 0:
                                {
                                    animation.CrossFade(animIdle.name);

                                    if (nenufar1 == null)
                                        UnityEngine.Object.Destroy(transform.gameObject);

                                    // dcurr is the z distance still to cover. Within 0.1 units the
                                    // hop counts as landed.
                                    float dcurr = Mathf.Abs(nenufar2.transform.position.z - transform.position.z);
                                    if (dcurr > 0.1f)
                                    {
                                        float dtotal = Mathf.Abs(nenufar2.transform.position.z - nenufar1.transform.position.z);
                                        Vector3 pos = transform.position;
                                        // Mathf.Lerp clamps its factor to 1, so z crosses from pad
                                        // to pad in one second whatever the size of the gap.
                                        pos.z = Mathf.Lerp(nenufar1.transform.position.z, nenufar2.transform.position.z, Time.time - startTime);
                                        transform.position = pos;

                                        // transcurrido is the fraction of the gap still left and
                                        // runs from 1 to 0. For example, 0.25 gives 16 * (0.25 -
                                        // 0.0625) = 3 units of height above the target pad plus
                                        // 1.5.
                                        float transcurrido = dcurr / dtotal;
                                        float x = (-(transcurrido * transcurrido) + transcurrido) * 16f; //Parabola y = ax^2+bx+c (0.0)(0.5,4)(1.0)
                                        Vector3 pos2 = transform.position;
                                        pos2.y = 1.5f + nenufar2.transform.position.y + x;
                                        transform.position = pos2;
                                        if(dcurr<1.0f)
                                            animation.CrossFade(animIdle.name, 0.1f);
                                    }
                                    else
                                    {
                                        // The frog is placed on nenufar2, parented to it, and the
                                        // pause restarts. Setting saltando to false sends the next
                                        // frames back to the idle wait before phase 1 runs.
                                        transform.position = new Vector3(nenufar2.transform.position.x, nenufar2.transform.position.y + 1.5f, nenufar2.transform.position.z);
                                        estado++;
                                        saltando = false;
                                        transform.parent = nenufar2.transform;
                                        startTime = Time.time;
                                    }
                                    break;
                                }
                            case 1:
                                {
                                    if (nenufar1 == null)
                                        UnityEngine.Object.Destroy(transform.gameObject);

                                    // A 2.5 second jump in place: ot runs from 0 to 1, and the
                                    // height 40 * (ot - ot²) peaks at 10 units at 1.25 s.
                                    float transcurrido = Time.time - startTime;
                                    if (transcurrido < 2.5f)
                                    {
                                        float ot = transcurrido / 2.5f;
                                        ot = (-(ot * ot) + ot) * 40f;
                                        Vector3 pos = transform.position;
                                        pos.y = 1.5f + nenufar2.transform.position.y + ot;
                                        transform.position = pos;
                                        if(transcurrido >= 2.4f)
                                            animation.CrossFade(animIdle.name, 0.1f);

                                        // z is pinned to the pad each frame, so the frog follows
                                        // the pad while it is unparented.
                                        Vector3 pos2 = transform.position;
                                        pos2.z = nenufar2.transform.position.z;
                                        transform.position = pos2;

                                    }
                                    else
                                    {
                                        // After this jump the frog turns to face Right, and the
                                        // next phase hops back to nenufar1.
                                        estado++;
                                        saltando = false;
                                        transform.parent = nenufar2.transform;
                                        startTime = Time.time;
                                        _direction = FrogDirection.Right;
                                    }
                                    break;
                                }
                            case 2:
                                {
                                    if(nenufar1 == null)
                                        UnityEngine.Object.Destroy(transform.gameObject);

                                    // Mirror of phase 0, hopping from nenufar2 back to nenufar1,
                                    // with height measured from nenufar1.
                                    float dcurr = Mathf.Abs(nenufar1.transform.position.z - transform.position.z);
                                    if (dcurr > 0.1f)
                                    {
                                        float dtotal = Mathf.Abs(nenufar2.transform.position.z - nenufar1.transform.position.z);
                                        Vector3 pos = transform.position;
                                        pos.z = Mathf.Lerp(nenufar2.transform.position.z, nenufar1.transform.position.z, Time.time - startTime);
                                        transform.position = pos;

                                        float transcurrido = dcurr / dtotal;
                                        float x = (-(transcurrido * transcurrido) + transcurrido) * 16f; //Parabola y = ax^2+bx+c (0.0)(0.5,4)(1.0)
                                        Vector3 pos2 = transform.position;
                                        pos2.y = 1.5f + nenufar1.transform.position.y + x;
                                        transform.position = pos2;

                                        if (dcurr < 1.0f)
                                            animation.CrossFade(animIdle.name, 0.1f);
                                    }
                                    else
                                    {
                                        transform.position = new Vector3(nenufar1.transform.position.x, nenufar1.transform.position.y + 1.5f, nenufar1.transform.position.z);
                                        estado++;
                                        saltando = false;
                                        this.transform.parent = nenufar1.transform;
                                        startTime = Time.time;
                                    }
                                    break;
                                }
                            case 3:
                                {
                                    if (nenufar1 == null)
                                        UnityEngine.Object.Destroy(transform.gameObject);

                                    // The same jump as phase 1, made on nenufar1. Its end closes
                                    // the cycle at phase 0 with the frog facing Left.
                                    float transcurrido = Time.time - startTime;
                                    if (transcurrido < 2.5f)
                                    {
                                        float ot = transcurrido / 2.5f;
                                        ot = (-(ot * ot) + ot) * 40f;
                                        Vector3 pos = transform.position;
                                        pos.y = 1.5f + nenufar1.transform.position.y + ot;
                                        transform.position = pos;
                                        if (transcurrido >= 2.4f)
                                            animation.CrossFade(animIdle.name, 0.1f);

                                        Vector3 pos2 = transform.position;
                                        pos2.z = nenufar1.transform.position.z;
                                        transform.position = pos2;
                                    }
                                    else
                                    {
                                        estado = 0;
                                        saltando = false;
                                        this.transform.parent = nenufar1.transform;
                                        startTime = Time.time;
                                        _direction = FrogDirection.Left;
                                    }
                                    break;
                                }
                        }

                        // A new heading is taken only when _direction differs from the current
                        // target by more than 3 degrees, so the turn timer is not restarted every
                        // frame. Right faces -z and Left faces +z.
                        switch (_direction)
                        {
                            case FrogDirection.Right:
                                if (Quaternion.Angle(rotationTarget, Quaternion.LookRotation(-Vector3.forward, Vector3.up)) > 3f)
                                {
                                    rotationTarget = Quaternion.LookRotation(-Vector3.forward, Vector3.up);
                                    rotationStartTime = Time.time;
                                    this.rotationLength = Quaternion.Angle(transform.rotation, rotationTarget);
                                }
                                break;
                            case FrogDirection.Left:
                                if (Quaternion.Angle(rotationTarget, Quaternion.LookRotation(Vector3.forward, Vector3.up)) > 3f)
                                {
                                    rotationTarget = Quaternion.LookRotation(Vector3.forward, Vector3.up);
                                    rotationStartTime = Time.time;
                                    this.rotationLength = Quaternion.Angle(transform.rotation, rotationTarget);
                                }
                                break;
                        }

                        // Each frame moves the frog a share of the remaining angle, and that share
                        // grows with the time since the turn began. With rotationLength 180, after
                        // 0.9 s the share is 0.9 * 10 / 180 = 0.05. Turning stops once the frog is
                        // within 3 degrees of the target.
                        if (Quaternion.Angle(transform.rotation, rotationTarget) > 3f)
                        {
                            float progress = (Time.time - rotationStartTime) * 10f;
                            float update = progress / rotationLength;
                            transform.rotation = Quaternion.Lerp(transform.rotation, rotationTarget, update);
                        }

                        // During the in-place jumps the frog also spins around its own up axis.
                        // The angle applied each frame grows from 0 toward 540 degrees over the
                        // 2.5 s, the turns add up frame by frame, and phases 1 and 3 spin in
                        // opposite directions.
                        if (saltando)
                        {
                            if (estado == 1)
                                transform.RotateAround(transform.position, transform.up, (Time.time - startTime) / 2.5f * -540);
                            else if (estado == 3)
                                transform.RotateAround(transform.position, transform.up, (Time.time - startTime) / 2.5f * 540);

                        }
                    }
                    break;
                }
        }
    }
}
