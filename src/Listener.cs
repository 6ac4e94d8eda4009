using UnityEngine;

[System.Serializable]
//  Script para gestionar los movimientos de los componentes de las máquinas y objetos que se activan/desactivan
public class Listener : MonoBehaviour {
	
	//	VARIABLES GENERALES	//------------------------------------
	public int estados = 2;				// estados que va a tener la secuencia de activación+desactivación (máx. 8)
	private int estadoActual;			// estado de la secuencia actual
	public TipoMovimiento tipo;			// tipo de movimiento: Incremental, Animacion o Manual
	public ParticleSystem particle;		// partícula que se reproduce durante el movimiento
	
	//	VARIABLES DE TIPO INCREMENTAL	//------------------
	public Vector3 deltaPosicion;		// incremento de posición en cada activación
	public Vector3 deltaRotacion;		// incremento de rotación en cada activación
	public Vector3 deltaEscala;			// incremento de escala

	//	VARIABLES DE TIPO MANUAL	//------------------
	public Vector3 posicion1;			// posición inicial

	//	VARIABLES DE TIPO MANUAL Y ANIMACION	//------------------
	public Vector3 rotacion1;			// rotación inicial
	public Vector3 escala1;				// escala inicial
	public float velocidad1;			// velocidad inicial
	public AudioClip sonido1;			// sonido de desplazamiento inicial
    public AudioClip sonidoLlegar1;     // sonido de llegada inicial
	public bool  sonidoBucle1;			// clip de audio en bucle
	public AnimationClip animacion1;	// animación inicial
	public bool esBucle1;				// si la animación actual es para que se quede o no	
	
	public Vector3 posicion2;			// segunda posición
	public Vector3 rotacion2;			// segunda rotación
	public Vector3 escala2;				// segunda escala
	public float velocidad2;			// segunda velocidad
	public AudioClip sonido2;			// segundo sonido
    public AudioClip sonidoLlegar2;     // segundo sonido de llegada
	public bool  sonidoBucle2;			// clip de audio en bucle
	public AnimationClip animacion2;	// segunda animación	
	public bool esBucle2;				// si la animación actual es para que se quede o no	
	
	public Vector3 posicion3;			// tercera posición
	public Vector3 rotacion3;			// tercera rotación
	public Vector3 escala3;				// tercera escala
	public float velocidad3;			// tercera velocidad
	public AudioClip sonido3;			// tercera sonido
    public AudioClip sonidoLlegar3;     // tercer sonido de llegada
	public bool  sonidoBucle3;			// clip de audio en bucle
	public AnimationClip animacion3;	// tercera animación	
	public bool esBucle3;				// si la animación actual es para que se quede o no	
	
	public Vector3 posicion4;			// cuarta posición
	public Vector3 rotacion4;			// cuarta rotación
	public Vector3 escala4;				// cuarta escala
	public AudioClip sonido4;			// cuarta sonido
    public AudioClip sonidoLlegar4;     // cuarto sonido de llegada
	public float velocidad4;			// cuarta velocidad
	public bool  sonidoBucle4;			// clip de audio en bucle
	public AnimationClip animacion4;	// cuarta animación
	public bool esBucle4;				// si la animación actual es para que se quede o no	
	
	public Vector3 posicion5;			// quinta posición
	public Vector3 rotacion5;			// quinta rotación
	public Vector3 escala5;				// quinta escala
	public float velocidad5;			// quinta velocidad
	public AudioClip sonido5;			// quinta sonido
    public AudioClip sonidoLlegar5;     // quinto sonido de llegada
	public bool  sonidoBucle5;			// clip de audio en bucle
	public AnimationClip animacion5;	// quinta animación	
	public bool esBucle5;				// si la animación actual es para que se quede o no	
	
	public Vector3 posicion6;			// sexta posición
	public Vector3 rotacion6;			// sexta rotación
	public Vector3 escala6;				// sexta escala
	public float velocidad6;			// sexta velocidad
	public AudioClip sonido6;			// sexta sonido
    public AudioClip sonidoLlegar6;     // sexto sonido de llegada
	public bool  sonidoBucle6;			// clip de audio en bucle
	public AnimationClip animacion6;	// sexta animación	
	public bool esBucle6;				// si la animación actual es para que se quede o no	
	
	public Vector3 posicion7;			// séptima posición
	public Vector3 rotacion7;			// séptima rotación
	public Vector3 escala7;				// séptima escala
	public float velocidad7;			// séptima velocidad
	public AudioClip sonido7;			// séptima sonido
    public AudioClip sonidoLlegar7;     // séptimo sonido de llegada
	public bool  sonidoBucle7;			// clip de audio en bucle
	public AnimationClip animacion7;	// séptima animación	
	public bool esBucle7;				// si la animación actual es para que se quede o no	
	
	public Vector3 posicion8;			// octava posición
	public Vector3 rotacion8;			// octava rotación
	public Vector3 escala8;				// octava escala
	public float velocidad8;			// octava velocidad
	public AudioClip sonido8;			// octava sonido
    public AudioClip sonidoLlegar8;     // octavo sonido de llegada
	public bool  sonidoBucle8;			// clip de audio en bucle
	public AnimationClip animacion8;	// octava animación
	public bool esBucle8;				// si la animación actual es para que se quede o no	
		
	//	VARIABLES ESPECIALES DE VOLVER				//------------------
	public bool volver;					// si al acabar la secuencia hay que volver al estado inicial
	public AnimationClip animacionVolver;// animación para volver al estado inicial
	public float velocidadVolver;		// velocidad de ida para volver al estado inicial
	public AudioClip sonidoVolver;		// sonido de ida para volver al estado inicial
    public bool sonidoVolverBucle;		// sonido en bucle
	public AudioClip sonidoAlVolver;	// sonido de llegada para volver al estado inicial
		
	//	VARIABLES ESPECIALES DE SECUENCIA			//------------------		
	public bool repetirSecuencia;		// si al acabar la secuencia hay que volver al principio	
	
	//	VARIABLES DE MOVIMIENTO EN MANUAL	//------------------
	
	private Vector3 startMarker;
	private Vector3 endMarker;
	private Vector3 startRotationMarker;
	private Vector3 endRotationMarker;
	
	//	VARIABLES DE SONIDO				//------------------
	private AudioSource audioSrc;
	public  AudioClip hit1Sound;
    public  AudioClip hit2Sound;
    public  AudioClip hit3Sound;
	
	//	VARIABLES DE ZOOM				//------------------
	public bool zoomOut;				// si al activar o desactivar hay que hacer zoom out
	public Vector3 zoomOutPosition;		// posición hasta la que zoom out en caso afirmativo	
		
	//	VARIABLES DEL BOTON PARA INCREMENTALES ( + PARA SABANA)
	public GameObject boton;		
	public GameObject botonActual;
	private float rotated;
	public float speed = 5.0f;
	
	
	
	private float startTime;
	private float journeyLength;
	private float rotationLength;
	public int listeners = 0;
	public GameObject listener1;
	public GameObject listener2;
	public GameObject listener3;
	public GameObject listener4;
	public GameObject listener5;
	public GameObject listener6;
	public GameObject listener7;
	public GameObject listener8;
	
	private bool moving;
	private bool volviendo;
	private GameObject mainCamera;
	private MainScript mainScript;
	
	public virtual void Start() {
		audioSrc = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		audioSrc.loop = false;
		audioSrc.playOnAwake = false;
		audioSrc.clip = hit1Sound;
		audioSrc.volume = 1.0f;
		
		moving = false;
		volviendo = false;
	}
	
	public virtual void Awake(){
		// Buscamos la camara y el MainScript (para el subzoom)
		mainCamera = GameObject.Find ("/Camera");
		mainScript = mainCamera.GetComponent("MainScript") as MainScript;
		
		if(tipo == TipoMovimiento.Animacion) {
			estadoActual = 0;
			if(!this.animation) {
				Debug.Log("Creando componente animación");
				this.gameObject.AddComponent(typeof(Animation));
			}
			this.animation.playAutomatically = false;
			
			// Añadimos las animaciones de cada estado
			if(estados > 0 && animacion1) {
				this.animation.AddClip(animacion1, animacion1.name);
				this.animation[animacion1.name].wrapMode = WrapMode.ClampForever;
			}
			if(estados > 1 && animacion2) { 
				this.animation.AddClip(animacion2, animacion2.name);
				this.animation[animacion2.name].wrapMode = WrapMode.ClampForever;
			}			
			if(estados > 2 && animacion3) {
				this.animation.AddClip(animacion3, animacion3.name);
				this.animation[animacion3.name].wrapMode = WrapMode.ClampForever;
			}
			if(estados > 3 && animacion4) {
				this.animation.AddClip(animacion4, animacion4.name);
				this.animation[animacion4.name].wrapMode = WrapMode.ClampForever;
			}
			if(estados > 4 && animacion5) {
				this.animation.AddClip(animacion5, animacion5.name);
				this.animation[animacion5.name].wrapMode = WrapMode.ClampForever;
			}
			if(estados > 5 && animacion6) {
				this.animation.AddClip(animacion6, animacion6.name);
				this.animation[animacion6.name].wrapMode = WrapMode.ClampForever;
			}
			if(estados > 6 && animacion7) {
				this.animation.AddClip(animacion7, animacion7.name);
				this.animation[animacion7.name].wrapMode = WrapMode.ClampForever;
			}
			if(estados > 7 && animacion8) {
				this.animation.AddClip(animacion8, animacion8.name);
				this.animation[animacion8.name].wrapMode = WrapMode.ClampForever;
			}
			if(volver && animacionVolver) {
				this.animation.AddClip(animacionVolver, animacionVolver.name);
				this.animation[animacionVolver.name].wrapMode = WrapMode.ClampForever;
			}
		}
		else if(tipo == TipoMovimiento.Manual) {		
			estadoActual = 1;
			startMarker = posicion1;
			endMarker = posicion1;
			startRotationMarker = rotacion1;
			endRotationMarker = rotacion1;
			speed = velocidad2;
		}
		else { // Tipo incremental
			estadoActual = 0;
			startMarker = posicion1;
			endMarker = posicion1;
			startRotationMarker = rotacion1;
			endRotationMarker = rotacion1;
			speed = velocidad1;
		}

		if(!this.audio)
			this.gameObject.AddComponent(typeof(AudioSource));
		this.audio.loop = false;
		this.audio.playOnAwake = false;		
	}
	
	public virtual void Update() {		
		// Si se ha producido Victoria no continuamos
		if(((IslaBombaScript)mainScript).GetVictoria()) return;
		// Manual parts move in two phases: first position until within 0.01 units of endMarker,
		// then rotation until within 1 degree; arrival sound and particle stop fire only once both
		// are reached and moving is still set.
		if(tipo == TipoMovimiento.Manual) {
			if(Vector3.Distance(transform.position, endMarker) > 0.01f) {
				if(particle) particle.Play();
				// fracJourney grows from 0 as time passes; for example speed 2 and journeyLength 4
				// reach 1.0 after 2 seconds. Lerp clamps past 1, so the part settles on endMarker.
				// A journeyLength of 0 divides to infinity or NaN, but the distance test above
				// keeps this branch from running then.
				float distCovered = (Time.time - startTime) * speed;
				float fracJourney = distCovered / journeyLength;
				this.transform.position = Vector3.Lerp(startMarker, endMarker, fracJourney);
			}
			else if(Quaternion.Angle(transform.rotation, Quaternion.Euler(endRotationMarker)) > 1.0f) { 
				if(particle) particle.Play();
				// Rotation reuses the same startTime as the position phase, so the time spent
				// sliding already counts toward rotFracJourney; rotation may snap quickly once the
				// slide ends.
				float rotDistCovered = (Time.time - startTime) * speed;
				float rotFracJourney = rotDistCovered / rotationLength;
				// Lerps from the current rotation rather than from startRotationMarker, so each
				// frame closes a further fraction of what remains, easing toward the target.
				this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(endRotationMarker), rotFracJourney);
			}
			else {
				if(moving){
					if(audio.isPlaying) audio.Stop();
					moving = false;
					audio.volume = Preferences.GetFXVolume () / 100f;
					// The arrival sound is always sonidoLlegar2, whichever state was reached.
					audio.PlayOneShot(sonidoLlegar2);
				}				
				if(particle && particle.isPlaying) particle.Stop();
			}
		}
		else if(tipo == TipoMovimiento.Incremental) {
			// Si es pulsado el boton correspondiente y no ha llegado al final realiza el movimiento
			if(botonActual == boton && (deltaRotacion.x - rotated > 1)) {
				if(particle) particle.Play();
				// Large turns of 100 degrees or more spin twice as fast: with speed 5 that is 40
				// degrees per second instead of 20.
				float grade = (deltaRotacion.x >= 100)? 8f:4f;
				
				this.transform.Rotate(-Vector3.right * Time.deltaTime * speed*grade);
				rotated += Time.deltaTime * speed*grade;
				// The last frame can overshoot; this rotates back by the excess so the total turn
				// equals deltaRotacion.x exactly. For example, rotated 92 against a target of 90
				// turns back 2 degrees.
				if(rotated > deltaRotacion.x) {
					this.transform.Rotate(Vector3.right * (rotated - deltaRotacion.x));
				}
			}
			// Si no, acaba el proceso (hemos llegado al final o ha soltado el boton
			else if(botonActual == boton) {
				// On release or on arrival the pose is rebuilt from startRotationMarker plus the
				// full delta, so the final angle never depends on frame timing. The part is left
				// fully turned even if the button was let go early.
				this.transform.rotation = Quaternion.Euler(startRotationMarker);
				this.transform.Rotate(-Vector3.right * deltaRotacion.x);
				if(moving){
					if(audio.isPlaying) audio.Stop();
					moving = false;
					audio.volume = Preferences.GetFXVolume () / 100f;
					audio.PlayOneShot(sonidoLlegar2);
				}
				if(particle && particle.isPlaying) particle.Stop();
			}
		}
	}
	
	/// <summary>
	/// Measures only the angle of each forward vector in the Y-Z plane, so it gives the signed turn
	/// around the X axis and ignores any other axis. DeltaAngle keeps the result within -180 to
	/// 180.
	/// </summary>
	public virtual float signedAngle(Quaternion A, Quaternion B) {
		Vector3 dirA = A * Vector3.forward;
		Vector3 dirB = B * Vector3.forward;
		float angA = Mathf.Atan2(dirA.y, dirA.z) * Mathf.Rad2Deg;
		float angB = Mathf.Atan2(dirB.y, dirB.z) * Mathf.Rad2Deg;
		return Mathf.DeltaAngle(angA, angB);
	}
	
	public virtual float unsignedAngle(Quaternion A, Quaternion B) {

		return Mathf.Abs(signedAngle(A, B));
	}
	
	/// <summary>
	/// Sets up the camera before the movement starts. Level 19 with more than one player uses the
	/// alternate zoom in place of following this object. Activar2 differs only in calling
	/// OtroZoomOut2.
	/// </summary>
	public virtual void Activar(GameObject bot) {
		if(!zoomOut) {
			if(mainScript.level == 19 && ((IslaBombaScript)mainScript).numeroJugadores != 1) {
				mainScript.OtroZoomOut();
				mainScript.VolverDelOtroZoomOut();
			}
			else {
				((SmoothFollow2D)mainCamera.GetComponent(typeof(SmoothFollow2D))).SetTarget(this.transform);			
				mainScript.BackToTargetDelayed();
			}
		}
		else {
			mainScript.zoomOut(zoomOutPosition);
			mainScript.BackToZoomDelayed();
		}
		
		Activar3 (bot);
	}
	
	
	public virtual void Activar2(GameObject bot) {
		if(!zoomOut) {
			if(mainScript.level == 19 && ((IslaBombaScript)mainScript).numeroJugadores != 1) {
				mainScript.OtroZoomOut2();
				mainScript.VolverDelOtroZoomOut();
			}
			else {
				((SmoothFollow2D)mainCamera.GetComponent(typeof(SmoothFollow2D))).SetTarget(this.transform);			
				mainScript.BackToTargetDelayed();
			}
		}
		else {
			mainScript.zoomOut(zoomOutPosition);
			mainScript.BackToZoomDelayed();
		}
		
		Activar3 (bot);
	}
	
	public virtual void Activar3(GameObject bot) {
		// En este caso tenemos que pulsar un botón concreto
		Debug.Log ("Activar Listener " + transform.gameObject.name);
	
		// The state only advances when the button that called matches boton. Any other button
		// still gets stored in botonActual, and that stops Update from rotating this part.
		if(tipo == TipoMovimiento.Incremental) {
				botonActual = bot;
				if(boton == bot) {
				startTime = Time.time;
				estadoActual += 1;

				startMarker = this.transform.position;
				endMarker = startMarker + deltaPosicion;
				startRotationMarker = this.transform.eulerAngles;
				endRotationMarker = startRotationMarker + deltaRotacion;
				// Resets the accumulated turn so each press rotates a fresh deltaRotacion from the
				// current pose.
				rotated = 0;
				moving = true;
				Debug.Log("Desde " + startRotationMarker + " hasta " + endRotationMarker + " con estadoActual = " + estadoActual);
				speed = velocidad1;
				journeyLength = Vector3.Distance(startMarker, endMarker);
				rotationLength = Quaternion.Angle(Quaternion.Euler(startRotationMarker), Quaternion.Euler(endRotationMarker));
				if(sonido1) {
					this.audio.loop = sonidoBucle1;
					this.audio.clip = sonido1;
					this.audio.pitch = 0.75f;
					this.audio.volume = Preferences.GetFXVolume () / 100f;
					this.audio.Play();
				}
			} 
		}
		else if(tipo == TipoMovimiento.Animacion) {
			estadoActual += 1;
			// Past the last state, the sequence either wraps to state 1 or stays on the last state. When
			// it stays on the last state, estadoActual is unchanged, so the last clip and its
			// sound are played again.
			if(estadoActual > estados) {
				if(repetirSecuencia) {
					estadoActual = 1;
				}
				else {
					estadoActual -= 1;
				}
			}
			switch(estadoActual) {
				case 1:
					// Only state 1 forces playback speed to 1, because Reset sets that clip's
					// speed to 0 to hold its first frame.
					animation[animacion1.name].speed = 1;
					if(animation.isPlaying) {
						// CrossFade blends from a clip that is already playing; Play is used from
						// rest so the clip starts at once.
						animation.CrossFade(animacion1.name);
					}
					else {
						animation.Play(animacion1.name);
					}
					if(sonido1) {
						this.audio.loop = sonidoBucle1;
						this.audio.clip = sonido1;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;
				case 2:
					if(animation.isPlaying) {
						animation.CrossFade(animacion2.name);
					}
					else {
						animation.Play(animacion2.name);
					}
					if(sonido2) {
						this.audio.loop = sonidoBucle2;
						this.audio.clip = sonido2;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;
				case 3:
					if(animation.isPlaying) {
						animation.CrossFade(animacion3.name);
					}
					else {
						animation.Play(animacion3.name);
					}
					if(sonido3) {
						this.audio.loop = sonidoBucle3;
						this.audio.clip = sonido3;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;				
				case 4:
					if(animation.isPlaying) {
						animation.CrossFade(animacion4.name);
					}
					else {
						animation.Play(animacion4.name);
					}
					if(sonido4) {
						this.audio.loop = sonidoBucle4;
						this.audio.clip = sonido4;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;				
				case 5:
					if(animation.isPlaying) {
						animation.CrossFade(animacion5.name);
					}
					else {
						animation.Play(animacion5.name);
					}
					if(sonido5) {
						this.audio.loop = sonidoBucle5;
						this.audio.clip = sonido5;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;
				case 6:
					if(animation.isPlaying) {
						animation.CrossFade(animacion6.name);
					}
					else {
						animation.Play(animacion6.name);
					}
					if(sonido6) {
						this.audio.loop = sonidoBucle6;
						this.audio.clip = sonido6;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;				
				case 7:
					if(animation.isPlaying) {
						animation.CrossFade(animacion7.name);
					}
					else {
						animation.Play(animacion7.name);
					}
					if(sonido7) {
						this.audio.loop = sonidoBucle7;
						this.audio.clip = sonido7;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;				
				case 8:
					if(animation.isPlaying) {
						animation.CrossFade(animacion8.name);
					}
					else {
						animation.Play(animacion8.name);
					}
					if(sonido8) {
						this.audio.loop = sonidoBucle8;
						this.audio.clip = sonido8;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;
				default:
				break;
			}
		}
		else {
			estadoActual += 1;
			// Manual wrap goes back to state 1 and heads toward posicion1 from the last target,
			// not from a saved current position.
			if(estadoActual > estados) {
				if(repetirSecuencia) {
					estadoActual = 1;
					
					startMarker = endMarker;
					endMarker = posicion1;
					startRotationMarker = endRotationMarker;
					endRotationMarker = rotacion1;
					speed = velocidad1;
					
					journeyLength = Vector3.Distance(startMarker, endMarker);
					rotationLength = Quaternion.Angle(Quaternion.Euler(startRotationMarker), Quaternion.Euler(endRotationMarker));
				}
				else {
					estadoActual -= 1;
				}
			}
			
			Debug.Log("EstadoActual = " + estadoActual + ", estados = " + estados + ", rotationLength = " + rotationLength);
			
			// Ya no hay marcha atrás (lo hacemos en un movimiento aparte)
			moving = true;
			switch(estadoActual) {
				case 1:
					startTime = Time.time;
					endMarker = posicion1;
					endRotationMarker = rotacion1;
					if(sonido1) {
						this.audio.loop = sonidoBucle1;
						this.audio.clip = sonido1;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;
				case 2:
					startTime = Time.time;
					startMarker = posicion1;
					// When the part can return, state 2 may begin from wherever a return left it,
					// instead of jumping to posicion1.
					if(volver) startMarker = transform.position;
					endMarker = posicion2;
					startRotationMarker = rotacion1;
					endRotationMarker = rotacion2;
					// Each state is reached at the speed of its own slot, so velocidad1 is only
					// used by the wrap to state 1.
					speed = velocidad2;
					
					journeyLength = Vector3.Distance(startMarker, endMarker);
					rotationLength = Quaternion.Angle(Quaternion.Euler(startRotationMarker), Quaternion.Euler(endRotationMarker));
					if(sonido2) {
						this.audio.loop = sonidoBucle2;
						this.audio.clip = sonido2;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;
				case 3:
					startTime = Time.time;
					startMarker = posicion2;
					endMarker = posicion3;
					startRotationMarker = rotacion2;
					endRotationMarker = rotacion3;
					speed = velocidad3;
					
					journeyLength = Vector3.Distance(startMarker, endMarker);
					rotationLength = Quaternion.Angle(Quaternion.Euler(startRotationMarker), Quaternion.Euler(endRotationMarker));
					if(sonido3) {
						this.audio.loop = sonidoBucle3;
						this.audio.clip = sonido3;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;
				case 4:
					startTime = Time.time;
					startMarker = posicion3;
					endMarker = posicion4;
					startRotationMarker = rotacion3;
					endRotationMarker = rotacion4;
					speed = velocidad4;
					
					journeyLength = Vector3.Distance(startMarker, endMarker);
					rotationLength = Quaternion.Angle(Quaternion.Euler(startRotationMarker), Quaternion.Euler(endRotationMarker));
					if(sonido4) {
						this.audio.loop = sonidoBucle4;
						this.audio.clip = sonido4;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;
				case 5:
					startTime = Time.time;
					startMarker = posicion4;
					endMarker = posicion5;
					startRotationMarker = rotacion4;
					endRotationMarker = rotacion5;
					speed = velocidad5;
					
					journeyLength = Vector3.Distance(startMarker, endMarker);
					rotationLength = Quaternion.Angle(Quaternion.Euler(startRotationMarker), Quaternion.Euler(endRotationMarker));
					if(sonido5) {
						this.audio.loop = sonidoBucle5;
						this.audio.clip = sonido5;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;
				case 6:
					startTime = Time.time;
					startMarker = posicion5;
					endMarker = posicion6;
					startRotationMarker = rotacion5;
					endRotationMarker = rotacion6;
					speed = velocidad6;
					
					journeyLength = Vector3.Distance(startMarker, endMarker);
					rotationLength = Quaternion.Angle(Quaternion.Euler(startRotationMarker), Quaternion.Euler(endRotationMarker));
					if(sonido6) {
						this.audio.loop = sonidoBucle6;
						this.audio.clip = sonido6;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;
				case 7:
					startTime = Time.time;
					startMarker = posicion6;
					endMarker = posicion7;
					startRotationMarker = rotacion6;
					endRotationMarker = rotacion7;
					speed = velocidad7;
					
					journeyLength = Vector3.Distance(startMarker, endMarker);
					rotationLength = Quaternion.Angle(Quaternion.Euler(startRotationMarker), Quaternion.Euler(endRotationMarker));
					if(sonido7) {
						this.audio.loop = sonidoBucle7;
						this.audio.clip = sonido7;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;
				case 8:
					startTime = Time.time;
					startMarker = posicion7;
					endMarker = posicion8;
					startRotationMarker = rotacion7;
					endRotationMarker = rotacion8;
					speed = velocidad8;
					
					journeyLength = Vector3.Distance(startMarker, endMarker);
					rotationLength = Quaternion.Angle(Quaternion.Euler(startRotationMarker), Quaternion.Euler(endRotationMarker));
					if(sonido8) {
						this.audio.loop = sonidoBucle8;
						this.audio.clip = sonido8;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				break;				
			}
		}	
	}	
	
	public virtual void Desactivar() {
		Debug.Log("Desactivar Listener");
		
		// Camera handling runs only for parts that return. With zoomOut set, only level 17 zooms
		// to zoomOutPosition; every other level goes straight back to the normal zoom.
		if(volver) {
			if(!zoomOut) {
				if(mainScript.level == 19 && ((IslaBombaScript)mainScript).numeroJugadores != 1) {
				mainScript.OtroZoomOut();
				mainScript.VolverDelOtroZoomOut();
				}
				else {
				((SmoothFollow2D)mainCamera.GetComponent(typeof(SmoothFollow2D))).SetTarget(this.transform);			
				mainScript.BackToTargetDelayed();
				}
			}
			else if(mainScript.level == 17) {
				mainScript.zoomOut(zoomOutPosition);
				mainScript.BackToZoomDelayed();
			}
			else {
				mainScript.BackToZoom();
			}
			
		}
		
		if(tipo == TipoMovimiento.Animacion) {
			if(volver && animacionVolver) {
					// Lo PONEMOS AL PRINCIPIO!!
					estadoActual = 0;
					if(animation.isPlaying) {
							Debug.Log("IsPlaying");
						animation.CrossFade(animacionVolver.name);
					}
					else {
						Debug.Log("No IsPLaying");
						animation.Play(animacionVolver.name);
					}
					if(sonidoVolver) {
						this.audio.loop = sonidoVolverBucle;
						this.audio.clip = sonidoVolver;
						this.audio.volume = Preferences.GetFXVolume () / 100f;
						this.audio.Play();
					}
				
			}
		}
		else {
			if(volver) {
				// The state is set to 1, not 0, because Manual parts treat state 1 as resting at
				// posicion1; the next activation then moves to state 2.
				estadoActual = 1;
				moving = true;
				startTime = Time.time;
				startMarker = transform.position;
				endMarker = posicion1;
				startRotationMarker = transform.eulerAngles;
				endRotationMarker = rotacion1;
				speed = velocidadVolver;
				
				journeyLength = Vector3.Distance(startMarker, endMarker);
				rotationLength = Quaternion.Angle(Quaternion.Euler(startRotationMarker), Quaternion.Euler(endRotationMarker));
				if(sonidoVolver) {
					this.audio.loop = sonidoVolverBucle;
					this.audio.clip = sonidoVolver;
					this.audio.volume = Preferences.GetFXVolume () / 100f;
					this.audio.Play();
				}
				
			}
		}
	}
	
	public virtual void Reset() {
		Debug.Log("Reseteando Listener");
		moving = false;
		volviendo = false;
		// A move cut short by the reset takes its looping sound and particle with it.
		if(audio.isPlaying) audio.Stop();
		if(particle) particle.Stop();
		if (tipo == TipoMovimiento.Animacion) {
			estadoActual = 0;
			
			// Shows the first frame of animacion1 without playing it: the current state's clip is
			// stopped, speed 0 plus Sample applies normalizedTime 0, then the state is disabled so
			// it does not keep driving the object.
			this.animation.Stop();
			AnimationState state = this.animation[animacion1.name];
			if(state) {
				state.enabled = true;
				state.weight = 1;
				state.normalizedTime = 0;
				this.animation.clip = animacion1;
				this.animation[animacion1.name].speed = 0;
				this.animation.Sample ();
				state.enabled = false;
			}
		}
		else if(tipo == TipoMovimiento.Manual) {	
			estadoActual = 1;
			startMarker = posicion1;
			endMarker = posicion1;
			startRotationMarker = rotacion1;
			endRotationMarker = rotacion1;
			// Manual parts start at state 1, so speed is taken from velocidad2 for the first move
			// they will make.
			speed = velocidad2;
			this.transform.position = posicion1;
			this.transform.eulerAngles = rotacion1;
		}
		else { // Tipo incremental
			botonActual = null;
			rotated = 0;
			estadoActual = 0;
			startMarker = posicion1;
			endMarker = posicion1;
			startRotationMarker = rotacion1;
			endRotationMarker = rotacion1;
			speed = velocidad1;
			this.transform.position = posicion1;
			this.transform.eulerAngles = rotacion1;
		}
	}
}
