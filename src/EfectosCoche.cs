using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EfectosCoche : MonoBehaviour {

    //Variables referentes a los wheelcolliders que definiremos más adelante
    private WheelCollider rueda_delantera_izquierda;
    private WheelCollider rueda_delantera_derecha;
    private WheelCollider rueda_trasera_izquierda;
    private WheelCollider rueda_trasera_derecha;

    //Estas variables reciben información sobre los wheelcolliders que tocan el suelo (sus posiciones, rotaciones, etc).
    private WheelHit ground_hit_rueda_delantera_izquierda;
    private WheelHit ground_hit_rueda_delantera_derecha;
    private WheelHit ground_hit_rueda_trasera_izquierda;
    private WheelHit ground_hit_rueda_trasera_derecha;

    private AudioSource sound_tierra; //Sonido de las de las ruedas en la tierra o nieve
    public AudioClip clip_tierra; //Su clip, que se lo pondremos en el editor.

    private AudioSource sound_derrape; //Sonido de derrape
    public AudioClip clip_derrape_asfalto; //Clips que se los pasaremos por el editor.

    private AudioSource sonido_motor; //Sonido motor nada más empezar el juego. PROBLEMA: Versión 1.8.2. Solo se reconoce el AudioSource de Sonido_Motor si está inactivo durante la ejecución del juego.

    private AudioSource sonido_motor_bajar_marchas;

    private ParticleSystem estela_ruedas_tierra_0; //Particula estela de derrape en la tierra o nieve de la rueda 0
    private ParticleSystem estela_ruedas_tierra_1; //La de la rueda 1
    private ParticleSystem estela_ruedas_nieve_0; //La de la rueda 2
    private ParticleSystem estela_ruedas_nieve_1; //La de la rueda 3

    public GameObject objeto_estela_ruedas_tierra_0; //Objetos que se ponen en el editor.
    public GameObject objeto_estela_ruedas_tierra_1;
    public GameObject objeto_estela_ruedas_nieve_0;
    public GameObject objeto_estela_ruedas_nieve_1;

    public GameObject objeto_particulas_derrape_tierra_0; //Objeto partícula de humo al derrapar sobre la tierra
    public GameObject objeto_particulas_derrape_tierra_1; //Objeto partícula de humo al derrapar sobre la tierra
    public GameObject objeto_particulas_derrape_asfalto_0; //Objeto partícula de humo al derrapar sobre el asfalto
    public GameObject objeto_particulas_derrape_asfalto_1; //Objeto partícula de humo al derrapar sobre el asfalto
    public GameObject objeto_particulas_derrape_nieve_0; //Objeto partícula de humo al derrapar sobre la nieve
    public GameObject objeto_particulas_derrape_nieve_1; //Objeto partícula de humo al derrapar sobre la nieve

    public Material material_humo_drifting;
    
    public float volumen_motor_drifting;
    public float volumen_motor_normal;

    public GameObject trail_derrape;

    //Variables privadas.
    private string superficie;

    //Stiffness lateral friction drifting.
    private float stiffness_friccion_lateral_drifting;

    //Filtros
    private bool derrapando;
    private bool driftando;
    private bool intentar_drifting;
    private bool sobre_suelo;

    //Luz del coche
    public GameObject shadow;

    //Velocidad del rigidbody del GameObject que tiene este script
    private float velocidad_rigidbody;

    //variable para aplicar una fuerza auxiliar cuando saltamos con el coche
    private bool aplicamos_fuerza_auxiliar;

    //Scripts
    private StatusCoche script_status_coche;
    private ParametrosCoche script_parametros_coche;
    private ControlCochePlayer script_control_coche_player;
    private GestionarSalida script_gestionar_salida;
    private Motor script_motor;
    private PoolManager script_pool_manager;

    public Color[] array_colores_drifting;

    private bool centro_masa_definido;

    public virtual void Awake () {

        ////////////////////NUEVO BLOQUE PARA AÑADIR EL AUDIO AL GAMEOBJECT CORRESPONDIENTE (ESTO, PARA QUE USE EL VOLUMEN GENERAL DEL JUEGO)////////////////////////

        //Para el derrape.
        sound_derrape = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        // The loops start muted and always playing; later code only toggles mute and volume, so
        // the clip never restarts.
        sound_derrape.mute = true;
        sound_derrape.rolloffMode = AudioRolloffMode.Linear;
        sound_derrape.volume = 0.4f;
        sound_derrape.clip = clip_derrape_asfalto;
        sound_derrape.loop = true;
        sound_derrape.Play ();

        //Para el sonido de las ruedas sobre la tierra o nieve.
        sound_tierra = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
	    sound_tierra.mute = true;
        sound_tierra.rolloffMode = AudioRolloffMode.Linear;
        sound_tierra.volume = 0.1f;
        sound_tierra.clip = clip_tierra;
        sound_tierra.loop = true;
        sound_tierra.Play ();

        ////////////////FIN DE NUEVO BLOQUE/////////////////////

        //Obtenemos la referencia a los scripts.
        script_status_coche = GetComponent(typeof(StatusCoche)) as StatusCoche;
        script_parametros_coche = GetComponent(typeof(ParametrosCoche)) as ParametrosCoche;
        script_control_coche_player = GetComponent(typeof(ControlCochePlayer)) as ControlCochePlayer;
        // GameObject.Find needs objects named GameLogic, PoolManager and Sonido_Motor in the
        // scene, or the reference is null and later calls throw.
        script_gestionar_salida = GameObject.Find ("GameLogic").GetComponent(typeof(GestionarSalida)) as GestionarSalida;
        script_pool_manager = GameObject.Find ("PoolManager").GetComponent(typeof(PoolManager)) as PoolManager;
        script_motor = GetComponent(typeof(Motor)) as Motor;

        estela_ruedas_tierra_0 = objeto_estela_ruedas_tierra_0.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
        estela_ruedas_tierra_1 = objeto_estela_ruedas_tierra_1.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
        estela_ruedas_nieve_0 = objeto_estela_ruedas_nieve_0.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
        estela_ruedas_nieve_1 = objeto_estela_ruedas_nieve_1.GetComponent(typeof(ParticleSystem)) as ParticleSystem;

        //Intento 3: Visto que con el editor de unity no puedo añadir un AudioSource al GameObject 'Sonido_Motor' voy a ver si puedo cogerlo desde este script usando find.
        sonido_motor = GameObject.Find("Sonido_Motor").GetComponent(typeof(AudioSource)) as AudioSource;

        // Needs a material with a _TintColor property; the global index must fall inside
        // array_colores_drifting or this throws when loading.
        material_humo_drifting.SetColor ("_TintColor", array_colores_drifting[VariablesGlobales.color_humo_drifting]);
    }

    public virtual void Start(){
        //Guardamos las referencias a los wheelcolliders del script que tiene los parámetros del coche.
        rueda_delantera_derecha = script_parametros_coche.GetWheelColliderDelanteroDerecho();
        rueda_delantera_izquierda = script_parametros_coche.GetWheelColliderDelanteroIzquierdo();
        rueda_trasera_derecha = script_parametros_coche.GetWheelColliderTraseroDerecho();
        rueda_trasera_izquierda = script_parametros_coche.GetWheelColliderTraseroIzquierdo();

        //Valor que irá cambiando en el editor hasta saber que valor recomendable damos.
        stiffness_friccion_lateral_drifting = rueda_trasera_izquierda.sidewaysFriction.stiffness * script_parametros_coche.GetFactorDrifting();
    }

    public virtual void FixedUpdate() {

        // Speed in m/s; Update and the surface checks compare it with 10, about 36 km/h.
        velocidad_rigidbody = rigidbody.velocity.magnitude;
       
        ComprobarContactoSuperficie();
        EfectosSuperficies();
        EfectosParticulasDerrape();
        EfectoDrifting();

        if(driftando){
            script_pool_manager.ActivarHumoDerrape(gameObject);
        }
    }

    public virtual void Update () {

        //Si estamos sobre el suelo y la velocidad del coche es mayor que 10 efectuamos el efecto de la estela en las ruedas en tierra o nieve.
       if(sobre_suelo){
            // The trails need speed over 10 m/s on an earth or snow tag; startSpeed follows the
            // car speed, so particles fly faster at higher speed.
            if((velocidad_rigidbody > 10) && ((superficie == "Tierra") || (superficie == "BaseTierra"))){
                estela_ruedas_tierra_0.enableEmission = true;
                estela_ruedas_tierra_1.enableEmission = estela_ruedas_tierra_0.enableEmission;
                estela_ruedas_tierra_0.startSpeed = velocidad_rigidbody;
                estela_ruedas_tierra_1.startSpeed = estela_ruedas_tierra_0.startSpeed;
                estela_ruedas_nieve_0.enableEmission = false;
                estela_ruedas_nieve_1.enableEmission = estela_ruedas_nieve_0.enableEmission;

                sound_tierra.mute = false;
            }else if((velocidad_rigidbody > 10) && ((superficie == "Nieve") || (superficie == "BaseNieve"))){
                estela_ruedas_nieve_0.enableEmission = true;
                estela_ruedas_nieve_1.enableEmission = estela_ruedas_nieve_0.enableEmission;
                estela_ruedas_nieve_0.startSpeed = velocidad_rigidbody;
                estela_ruedas_nieve_1.startSpeed = estela_ruedas_nieve_0.startSpeed;
                estela_ruedas_tierra_0.enableEmission = false;
                estela_ruedas_tierra_1.enableEmission = estela_ruedas_tierra_0.enableEmission;

                sound_tierra.mute = false;
            }else{
                estela_ruedas_tierra_0.enableEmission = false;
                estela_ruedas_tierra_1.enableEmission = estela_ruedas_tierra_0.enableEmission;
                estela_ruedas_nieve_0.enableEmission = false;
                estela_ruedas_nieve_1.enableEmission = estela_ruedas_nieve_0.enableEmission;
                sound_tierra.mute = true;
            }
        }else{
            estela_ruedas_tierra_0.enableEmission = false;
            estela_ruedas_tierra_1.enableEmission = estela_ruedas_tierra_0.enableEmission;
            estela_ruedas_nieve_0.enableEmission = false;
            estela_ruedas_nieve_1.enableEmission = estela_ruedas_nieve_0.enableEmission;
            sound_tierra.mute = true;

        }

        //Cambiamos el volumen del sonido del motor cuando estamos driftando.
        if(driftando){
            sonido_motor.volume = volumen_motor_drifting;
        }else{
            sonido_motor.volume = volumen_motor_normal;
        }
    }

    /*
     * Método para comprobar si todas las ruedas están en contacto con el suelo.
    */
    public virtual void ComprobarContactoSuperficie(){
        // Two passes of GetGroundHit: this all-airborne case and the any-wheel-airborne case below
        // set the same flags, so one lifted wheel already counts as off the ground. The second pass
        // uses | so all four out hits are refreshed every physics step here, and
        // EfectosParticulasDerrape and EfectoDrifting read the rear ones later in the same step.
        if(!rueda_delantera_derecha.GetGroundHit (out ground_hit_rueda_delantera_derecha) && !rueda_delantera_izquierda.GetGroundHit (out ground_hit_rueda_delantera_izquierda) && !rueda_trasera_derecha.GetGroundHit (out ground_hit_rueda_trasera_derecha) && !rueda_trasera_izquierda.GetGroundHit (out ground_hit_rueda_trasera_izquierda)){
            sonido_motor.mute = true;
            aplicamos_fuerza_auxiliar = true;
            shadow.SetActive(false);
            sobre_suelo = false;
        }
        else if(!rueda_delantera_derecha.GetGroundHit (out ground_hit_rueda_delantera_derecha) | !rueda_delantera_izquierda.GetGroundHit (out ground_hit_rueda_delantera_izquierda) | !rueda_trasera_derecha.GetGroundHit (out ground_hit_rueda_trasera_derecha) | !rueda_trasera_izquierda.GetGroundHit (out ground_hit_rueda_trasera_izquierda)){
            sonido_motor.mute = true;
            aplicamos_fuerza_auxiliar = true;
            shadow.SetActive(false);
            sobre_suelo = false;
        }
        else{
            sonido_motor.mute = false;
            aplicamos_fuerza_auxiliar = false;
            shadow.SetActive(true);
            sobre_suelo = true;
        }
    }

    /*
     * Método para comprobar si estamos sobre asfalto, nieve o tierra y si tenemos que cambiar o efectuar algo en la sensación de control del coche
    */
    public virtual void EfectosSuperficies(){
        // The surface only changes when both front wheels touch the same tag; mixed or unknown
        // tags keep the previous value. superficie starts null, so nothing matches and
        // EstablecerParametrosWheelColliders gets null until a match.
        if(rueda_delantera_derecha.GetGroundHit (out ground_hit_rueda_delantera_derecha) && rueda_delantera_izquierda.GetGroundHit (out ground_hit_rueda_delantera_izquierda)){
            // The Base tags are checked first; the trails in Update treat BaseTierra like Tierra
            // and BaseNieve like Nieve, but the skid particles only react to Tierra, Asfalto and
            // Nieve.
            if((ground_hit_rueda_delantera_derecha.collider.tag == "BaseTierra") && (ground_hit_rueda_delantera_izquierda.collider.tag == "BaseTierra")){
                superficie = "BaseTierra";
            }else if((ground_hit_rueda_delantera_derecha.collider.tag == "BaseNieve") && (ground_hit_rueda_delantera_izquierda.collider.tag == "BaseNieve")){
                superficie = "BaseNieve";
            }else if((ground_hit_rueda_delantera_derecha.collider.tag == "Tierra") && (ground_hit_rueda_delantera_izquierda.collider.tag == "Tierra")){
                superficie = "Tierra";
            }else if((ground_hit_rueda_delantera_derecha.collider.tag == "Asfalto") && (ground_hit_rueda_delantera_izquierda.collider.tag == "Asfalto")){
                superficie = "Asfalto";
            }else if((ground_hit_rueda_delantera_derecha.collider.tag == "Nieve") && (ground_hit_rueda_delantera_izquierda.collider.tag == "Nieve")){
                superficie = "Nieve";
            }

        // Inside the contact check, so the wheel parameters are not touched while a front wheel is
        // in the air.
        script_parametros_coche.EstablecerParametrosWheelColliders (superficie, driftando);

        }
    }

    /*
     * Método para gestionar los derrapes del coche y sus estelas, tanto sobre la tierra, nieve o asfalto.
    */
    public virtual void EfectosParticulasDerrape(){
        if(sobre_suelo == true){

            // Skidding starts when drifting or when either rear wheel's absolute sideways slip
            // reaches the minimum from ParametrosCoche. Example: with a minimum of 0.3, slip of
            // -0.35 on one wheel is enough.
            if((driftando || (Mathf.Abs(ground_hit_rueda_trasera_derecha.sidewaysSlip) >= script_parametros_coche.GetSidewaysSlipMinimoDerrape())) || (Mathf.Abs(ground_hit_rueda_trasera_izquierda.sidewaysSlip) >= script_parametros_coche.GetSidewaysSlipMinimoDerrape())){
                derrapando = true;
                sound_derrape.mute = false; //Efectos sonoros del derrape.
                sound_derrape.volume = 0.4f; //Efectos sonoros de derrape cuando se da el suficiente derrape.

                // Each surface switches on its own particle objects and off the other surfaces',
                // so changing surface mid-skid leaves only the new surface's particles active.
                if (superficie == "Asfalto"){
                   objeto_particulas_derrape_asfalto_0.SetActive (true);
                   objeto_particulas_derrape_asfalto_1.SetActive (true);
                    objeto_particulas_derrape_tierra_0.SetActive (false);
                    objeto_particulas_derrape_tierra_1.SetActive (false);
                    objeto_particulas_derrape_nieve_0.SetActive (false);
                    objeto_particulas_derrape_nieve_1.SetActive (false);
                    trail_derrape.SetActive(true);
                }else if (superficie == "Tierra"){
                    objeto_particulas_derrape_tierra_0.SetActive (true);
                    objeto_particulas_derrape_tierra_1.SetActive (true);
                    objeto_particulas_derrape_asfalto_0.SetActive (false);
                    objeto_particulas_derrape_asfalto_1.SetActive (false);
                    objeto_particulas_derrape_nieve_0.SetActive (false);
                    objeto_particulas_derrape_nieve_1.SetActive (false);
                    trail_derrape.SetActive(true);
                    sound_tierra.volume = 0.4f;
                    sound_derrape.volume = 0.4f;           
                }else if (superficie == "Nieve"){
                    objeto_particulas_derrape_nieve_0.SetActive (true);
                    objeto_particulas_derrape_nieve_1.SetActive (true);
                    objeto_particulas_derrape_asfalto_0.SetActive (false);
                    objeto_particulas_derrape_asfalto_1.SetActive (false);
                    objeto_particulas_derrape_tierra_0.SetActive (false);
                    objeto_particulas_derrape_tierra_1.SetActive (false);
                    trail_derrape.SetActive(true);
                    sound_tierra.volume = 0.4f; //Efectos sonoros de derrape cuando se da el suficiente derrape sobre nieve.
                    sound_derrape.volume = 0.4f;
                }

            }else if((driftando == false) && (Mathf.Abs(ground_hit_rueda_trasera_derecha.sidewaysSlip) < script_parametros_coche.GetSidewaysSlipMinimoDerrape()) && (Mathf.Abs(ground_hit_rueda_trasera_izquierda.sidewaysSlip) < script_parametros_coche.GetSidewaysSlipMinimoDerrape())){
                derrapando = false;
                sound_derrape.mute = true;
                sound_tierra.volume = 0.1f;
                objeto_particulas_derrape_tierra_0.SetActive (false);
                objeto_particulas_derrape_tierra_1.SetActive (false);
                objeto_particulas_derrape_asfalto_0.SetActive (false);
                objeto_particulas_derrape_asfalto_1.SetActive (false);
                objeto_particulas_derrape_nieve_0.SetActive (false);
                objeto_particulas_derrape_nieve_1.SetActive (false);
                trail_derrape.SetActive(false);
            }

        }else{
            derrapando = false;
            sound_derrape.mute = true;
            objeto_particulas_derrape_tierra_0.SetActive (false);
            objeto_particulas_derrape_tierra_1.SetActive (false);
            objeto_particulas_derrape_asfalto_0.SetActive (false);
            objeto_particulas_derrape_asfalto_1.SetActive (false);
            objeto_particulas_derrape_nieve_0.SetActive (false);
            objeto_particulas_derrape_nieve_1.SetActive (false);
            trail_derrape.SetActive(false);     
        }
    }

    /*
     * Método para gestionar el drifting (corrección de wheelcolliders y salida del drifting).
    */
    public virtual void EfectoDrifting(){
        // The handbrake only arms the attempt; it stays armed after release until the checks below
        // clear it.
        if(script_control_coche_player.GetFrenoDeManoActivado()){
            intentar_drifting = true;

        }

        if(intentar_drifting){

            if(intentar_drifting){
                // This fixed 0.5 threshold sets driftando without clearing it; the block below,
                // using the configured minimum, decides the final state in the same step.
                if(Mathf.Abs(ground_hit_rueda_trasera_derecha.sidewaysSlip) >= 0.5f){
                    driftando = true;
                    script_parametros_coche.EstablecerParametrosWheelColliders (superficie, driftando);
               }
            }

            // Only the rear right wheel is read. If its slip is below the configured minimum, the
            // attempt is dropped, so the handbrake must produce enough slip in the same physics
            // step or drifting ends.
            if(intentar_drifting && (Mathf.Abs(ground_hit_rueda_trasera_derecha.sidewaysSlip) >= script_parametros_coche.GetSidewaysSlipMinimoDrifting())){
                driftando = true;
                script_parametros_coche.EstablecerParametrosWheelColliders (superficie, driftando);

           }else{
                intentar_drifting = false;
                driftando = false;
                script_parametros_coche.EstablecerParametrosWheelColliders (superficie, driftando);
            }
            
            // Releasing or reversing the throttle during a drift ends it; ParametrosCoche then cuts
            // the torque and brings it back over 1.5 seconds.
            if((script_control_coche_player.GetInputMotor() <= 0) && (driftando == true)){
                intentar_drifting = false;
                driftando = false;
    
                StartCoroutine( script_parametros_coche.SetEngineTorqueSalidaDrifting(1.5f) );

                script_parametros_coche.EstablecerParametrosWheelColliders (superficie, driftando);
            }
        }
    }

    public virtual bool GetDriftando(){
        return driftando;
    }
}

[System.Serializable]
public class Motor : MonoBehaviour {

    private WheelCollider rueda_delantera_izquierda;
    private WheelCollider rueda_delantera_derecha;
    private WheelCollider rueda_trasera_izquierda;
    private WheelCollider rueda_trasera_derecha;

    private float velocidad_oscilacion_revoluciones = 5;
    private float rango_oscilacion_revoluciones = 100;
    private float tiempo_rango_oscilacion_revoluciones = 0f;
    private float retardo_rango_oscilacion_revoluciones = 0.5f;
    private float revoluciones_iniciales_punto_muerto = 8000;
    private float revoluciones_iniciales_drifting = 7000;
    private float velocidad_rigidbody_km_h;
    private float velocidad_rigidbody;

    //Marchas
    private int marcha_actual;
    private float factor_rpm_marcha;
    private float rpm;
    public bool rpm_modo_0;
    public bool rpm_modo_1;

    private float aceleracion = 1f;

    private AudioSource sound_escape;
    public AudioClip clip_escape;

    //Variables para fuego escape
    private float tiempo_soltando_gas;
    private float tiempo_driftando;

    //Fuegos escape.
    public GameObject fuego_escape; //Objeto al que le asignaremos la posición de los fuegos

    //Referencias a scripts.
    private ParametrosCoche script_parametros_coche;
    private ControlCochePlayer script_control_coche_player;
    private GestionarSalida script_gestionar_salida;
    private EfectosCoche script_efectos_coche;

    public virtual void Awake(){
        script_parametros_coche = GetComponent(typeof(ParametrosCoche)) as ParametrosCoche;
        script_control_coche_player = GetComponent(typeof(ControlCochePlayer)) as ControlCochePlayer;
        script_gestionar_salida = GameObject.Find ("GameLogic").GetComponent(typeof(GestionarSalida)) as GestionarSalida;
        script_efectos_coche = GetComponent (typeof(EfectosCoche)) as EfectosCoche;
        
        sound_escape = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        sound_escape.rolloffMode = AudioRolloffMode.Linear;
        sound_escape.volume = 0.3f;
        sound_escape.clip = clip_escape;
        sound_escape.pitch = 2;
    }

    public virtual void Start(){
        //Guardamos las referencias a los wheelcolliders del script que tiene los parámetros del coche.
        rueda_delantera_derecha = script_parametros_coche.GetWheelColliderDelanteroDerecho();
        rueda_delantera_izquierda = script_parametros_coche.GetWheelColliderDelanteroIzquierdo();
        rueda_trasera_derecha = script_parametros_coche.GetWheelColliderTraseroDerecho();
        rueda_trasera_izquierda = script_parametros_coche.GetWheelColliderTraseroIzquierdo();
    }

    public virtual void Update(){
        CambioDeMarchas();
        RPM();  
    }

    public virtual void FixedUpdate(){

        velocidad_rigidbody = rigidbody.velocity.magnitude;

        EfectosCambioBajarMarchas();
    }

    //Logica y formulas para dar el valor a esto de forma que se gane o pierda revoluciones en el rpm
    public virtual void RPM(){

        // rpm_modo_0 takes priority over rpm_modo_1; with both false rpm stays as it is.
        if(rpm_modo_0){
            
            // Before the start is allowed, the throttle revs freely. Above 7000 the value eases
            // toward 8000 plus a sine of amplitude 100, so it oscillates between 7900 and 8100 and
            // pops the exhaust.
            if(!script_gestionar_salida.GetSalidaPermitida()){
                if(script_control_coche_player.GetInputMotor() > 0){
                    if(rpm > 7000){

                        rpm = Mathf.Lerp(rpm, Mathf.Sin(Time.time * velocidad_oscilacion_revoluciones) * rango_oscilacion_revoluciones + revoluciones_iniciales_punto_muerto, 0.1f);
                        EfectosPetardeoDrifting(); 

                    
                    }else{
                        // With lerp at 0.8 this adds 80% of 20000*deltaTime. Example: at 60 fps
                        // that is about 267 rpm per frame.
                        rpm = Mathf.Lerp(rpm, rpm + 20000*Time.deltaTime, 0.8f);

                    }

                }else{
                    rpm = Mathf.Lerp(rpm, 1000, 0.3f);

                }

            }else if(script_efectos_coche.GetDriftando()){       
                EfectosPetardeoDrifting();

                if(marcha_actual == 0){

                    // In first gear while drifting the target is 8 times the front wheel rpm plus
                    // 5000. Example: a wheel at 300 rpm gives 7400.
                    rpm = Mathf.Lerp(rpm, 8 * Mathf.Abs(rueda_delantera_derecha.rpm) + 5000, 0.2f);

                }else{
                   
                    rpm = Mathf.Lerp(rpm, 4 * Mathf.Abs(rueda_delantera_derecha.rpm) + 3000, 0.2f);
                }

            }else{
                
                // Gear 0 eases toward twice the target of the other gears.
                if(marcha_actual == 0){
                        rpm = Mathf.Lerp(rpm, 10 * Mathf.Abs(rueda_delantera_derecha.rpm) * script_parametros_coche.GetGearRatio(marcha_actual), 0.2f);

                }else{
                        rpm = Mathf.Lerp(rpm, 5 * Mathf.Abs(rueda_delantera_derecha.rpm) * script_parametros_coche.GetGearRatio(marcha_actual), 0.2f);
                }

            }

            // Mode 0 always ends between 1000 and 9500.
            rpm = Mathf.Clamp(rpm, 1000, 9500);
  
        }else if(rpm_modo_1){
            //Método para conseguir que giren las ruedas delanteras, y también cuando derrapamos, las traseras salen volando y las delanteras recien giran.
            //Así que hemos visto que las iremos haciendo girar a la par que las traseras para evitar estos movimientos.
            rpm = rueda_delantera_derecha.rpm * script_parametros_coche.GetGearRatio(marcha_actual);
        
        }

    }

    /* Duna formula para conseguir sensación de marchas sin tener que generar 5 o más rpms en 5 o más gearratios. */
    /* Por la misma explicación de desactivar uno de los dos rpms, se ha reajustado esta formula cambiando la rpm que encaja con la rueda delantera derecha.
     * Esto permite que haya menos derrapes aunque hay que corregir la sensación de marchas al haber cambiado la rpm.
    */
    public virtual void CambioDeMarchas(){

        // m/s to km/h: 20 m/s gives 72 km/h. The speed comes from FixedUpdate, so the first frame
        // may read 0.
        velocidad_rigidbody_km_h = velocidad_rigidbody * 3.6f;
        
        // Gear limits must increase with the index; each band is [limit n-1, limit n). The exhaust
        // flame only fires on an upshift from the gear right below, and downshifts fire nothing.
        if(velocidad_rigidbody_km_h < script_parametros_coche.GetVelocidadMaximaMarcha(0)){
            marcha_actual = 0;
            
        }else if((velocidad_rigidbody_km_h >= script_parametros_coche.GetVelocidadMaximaMarcha(0)) && (velocidad_rigidbody_km_h < script_parametros_coche.GetVelocidadMaximaMarcha(1))){
            if(marcha_actual == 0){
                EfectosCambioSubirMarchas();
            }
            marcha_actual = 1;
            
        }else if((velocidad_rigidbody_km_h >= script_parametros_coche.GetVelocidadMaximaMarcha(1)) && (velocidad_rigidbody_km_h < script_parametros_coche.GetVelocidadMaximaMarcha(2))){
            if(marcha_actual == 1){
                EfectosCambioSubirMarchas();
            }
            marcha_actual = 2;
            
        }else if((velocidad_rigidbody_km_h >= script_parametros_coche.GetVelocidadMaximaMarcha(2)) && (velocidad_rigidbody_km_h < script_parametros_coche.GetVelocidadMaximaMarcha(3))){
             if(marcha_actual == 2){
                EfectosCambioSubirMarchas();
             }
            marcha_actual = 3;
            
         }else if((velocidad_rigidbody_km_h >= script_parametros_coche.GetVelocidadMaximaMarcha(3)) && (velocidad_rigidbody_km_h < script_parametros_coche.GetVelocidadMaximaMarcha(4))){
            if(marcha_actual == 3){
                EfectosCambioSubirMarchas();
            }
            marcha_actual = 4;
                       
         }else if((velocidad_rigidbody_km_h >= script_parametros_coche.GetVelocidadMaximaMarcha(4)) && (velocidad_rigidbody_km_h < script_parametros_coche.GetVelocidadMaximaMarcha(5))){
             if(marcha_actual == 4){
                EfectosCambioSubirMarchas();
            }
             marcha_actual = 5;
            
         }else if(velocidad_rigidbody_km_h >= script_parametros_coche.GetVelocidadMaximaMarcha(5)){
             // Past the last limit it stays in gear 6. Because this checks gear 5, the effect runs
             // on the change from 5 to 6.
             if(marcha_actual == 5){
                EfectosCambioSubirMarchas();
             }
            marcha_actual = 6;
        }

    }

    public virtual void EfectosCambioSubirMarchas(){

        StartCoroutine( FuegoEscape(1, 0.1f) );

    }

    public virtual void EfectosCambioBajarMarchas(){
        float randomVolume = Random.Range (0.4f, 0.6f);

        // Exact zero throttle above 10 m/s builds up time; each check draws a new random threshold
        // between 0.3 and 0.8 s.
        if((velocidad_rigidbody > 10) && (script_control_coche_player.GetInputMotor() == 0)){
            tiempo_soltando_gas += Time.deltaTime;

            if(tiempo_soltando_gas > Random.Range (0.3f, 0.8f)){
                sound_escape.PlayOneShot(sound_escape.clip, randomVolume);
                tiempo_soltando_gas = 0;
            }
        }
    }

    public virtual void EfectosPetardeoDrifting(){
        tiempo_driftando += Time.deltaTime;

        // The upper limit scales with rpm: 8000 rpm gives Random.Range(0.2, 8). Below 200 rpm the
        // range flips, which Random.Range allows.
        if(tiempo_driftando > Random.Range(0.2f, rpm * 0.001f)){
            StartCoroutine( FuegoEscape(1, 0.1f) );
            tiempo_driftando = 0;
        }
    }
    
    public virtual IEnumerator FuegoEscape(int n, float t){
        float aux_volumen = Random.Range(0.4f, 0.6f);

        // n 0 gives one pop and n 1 gives two pops 0.1 s apart; any other value only schedules the
        // flame to turn off.
        if(n == 0){
            fuego_escape.SetActive(true);
            sound_escape.PlayOneShot(sound_escape.clip, aux_volumen);
        }

        if(n == 1){
            fuego_escape.SetActive(true);
            sound_escape.PlayOneShot(sound_escape.clip, aux_volumen);

            yield return new WaitForSeconds(0.1f);

            sound_escape.PlayOneShot(sound_escape.clip, aux_volumen);
        }

        // The flame turns off t seconds after the last pop. Overlapping coroutines can switch off
        // a flame another one just lit.
        StartCoroutine (DesactivarFuegoEscape(t));
    }

    public virtual IEnumerator DesactivarFuegoEscape(float t){
        yield return new WaitForSeconds(t);
        fuego_escape.SetActive(false);
        
    }

    //Getters
    public virtual float GetRpm(){
        return rpm;
    }

    public virtual int GetMarchaActual(){
        return marcha_actual;
    }

}

[System.Serializable]
public class CurvaDeFriccion{
    
    //Curvas de fricción.
    
    //X slip e Y function-friccion
    public float forward_friction_extremum_slip;
    public float forward_friction_extremum_value;
    public float forward_friction_asymptote_slip;
    public float forward_friction_asymptote_value;
    [Range(0f,1f)]
    public float forward_friction_stiffness_factor;
    
    
    //Lateral
    public float sideways_friction_extremum_slip;
    public float sideways_friction_extremum_value;
    public float sideways_friction_asymptote_slip;
    public float sideways_friction_asymptote_value;
    [Range(0f,1f)]
    public float sideways_friction_stiffness_factor;
  
}
