/*
 * Stands in for Unity's editor by building the race from code. Registrar hands Host a factory for
 * each of six player car prefabs and one for each of the two scenes. Every object is made by
 * Objeto or by its wrappers Con, Boton, Texto and Sonido, which set name, tag, parent and active
 * state in one step. The scene builders then fill each game script's inspector fields. The names
 * and tags chosen here are the ones those scripts and Programa look up with Find and
 * FindGameObjectsWithTag, so renaming one breaks the lookup.
 */
using UnityEngine;

/// <summary>
/// The host's part that Unity's editor plays for the race: the player's cars as prefabs under
/// Resources, the race scene and the results scene, built from the game's own scripts with the
/// names, tags and inspector values they look for. Textures and clips are blank placeholders.
/// </summary>
public static class EscenaCarrera
{
    /// <summary>
    /// Nombre is the scene Programa loads first; Resultado is the scene whose loadedLevelName
    /// Programa waits for to end the run.
    /// </summary>
    public const string Nombre = "ESCENA_JUGABLE_0", Resultado = "ESCENA_RESULTADO_PRUEBA_GYMCANA";

    public static void Registrar()
    {
        // Six cars, Coche_Rally_0 to Coche_Rally_5, all built the same way.
        for (int i = 0; i < 6; i++)
        {
            string ruta = "Coches_Player/Coche_Rally_" + i;
            // ruta is declared inside the loop, so each lambda captures its own copy.
            // Split('/')[1] names the car after the last part of the path, so i = 3 gives
            // Coche_Rally_3.
            Host.Prefab(ruta, () => CrearCoche(ruta.Split('/')[1]));
        }
        Host.RegisterScene(Nombre, CrearEscena);
        Host.RegisterScene(Resultado, CrearResultado);
    }

    /// <summary>
    /// The tag is set before parenting and activation. With padre null the object stays at the
    /// root. With activo false it stays inactive, which hides it from GameObject.Find and
    /// FindGameObjectsWithTag until a script turns it on.
    /// </summary>
    public static GameObject Objeto(string nombre, GameObject padre = null, bool activo = true, string tag = "Untagged")
    {
        var objeto = new GameObject(nombre) { tag = tag };
        if (padre != null) objeto.transform.parent = padre.transform;
        objeto.SetActive(activo);
        return objeto;
    }

    /// <summary>
    /// Returns the added component rather than the object, so callers reach the object through its
    /// gameObject.
    /// </summary>
    public static T Con<T>(string nombre, GameObject padre = null, bool activo = true, string tag = "Untagged") where T : Component
    {
        return Objeto(nombre, padre, activo, tag).AddComponent<T>();
    }

    // A button at a viewport position, 80 pixels square.
    public static GUITexture Boton(string nombre, float x, float y, GameObject padre = null, bool activo = true)
    {
        var boton = Con<GUITexture>(nombre, padre, activo);
        boton.transform.position = new Vector3(x, y, 0);
        // The inset is centred on the position: the 80 pixel square reaches 40 pixels each way, so
        // the centre of GetScreenRect, which Programa touches, is the button's position.
        boton.pixelInset = new Rect(-40, -40, 80, 80);
        return boton;
    }

    public static GUIText Texto(string nombre, GameObject padre = null, bool activo = true)
    {
        return Con<GUIText>(nombre, padre, activo);
    }

    /// <summary>
    /// A 1 by 1 texture that only its name tells apart; Programa reads that name to tell a filled
    /// star from an empty one.
    /// </summary>
    public static Texture2D Textura(string nombre) { return new Texture2D(1, 1) { name = nombre }; }

    public static AudioSource Sonido(string nombre, GameObject padre = null)
    {
        var sonido = Con<AudioSource>(nombre, padre);
        sonido.clip = new AudioClip(nombre, 0.2f);
        return sonido;
    }

    public static GUISkin Skin() { return new GUISkin(); }

    /// <summary>
    /// Particle objects start inactive unless activo is true; the car's wheel trails ask for true,
    /// while its skid particles keep the default.
    /// </summary>
    static GameObject Particulas(string nombre, GameObject padre, bool activo = false)
    {
        var particulas = Objeto(nombre, padre, activo);
        particulas.AddComponent<ParticleSystem>();
        return particulas;
    }

    static GameObject CrearCoche(string nombre)
    {
        // Tagged Player, the tag that GrupoConoDonut, CamaraCabina and Programa use to find the
        // car.
        var coche = Objeto(nombre, null, true, "Player");
        coche.AddComponent<Rigidbody>();
        coche.AddComponent<Collider>();
        var parametros = coche.AddComponent<ParametrosCoche>();
        // The four wheels are child objects, and ParametrosCoche gets a reference to each so the
        // driving scripts can reach them through its getters.
        parametros.rueda_delantera_derecha = Con<WheelCollider>("RuedaDelanteraDerecha", coche);
        parametros.rueda_delantera_izquierda = Con<WheelCollider>("RuedaDelanteraIzquierda", coche);
        parametros.rueda_trasera_derecha = Con<WheelCollider>("RuedaTraseraDerecha", coche);
        parametros.rueda_trasera_izquierda = Con<WheelCollider>("RuedaTraseraIzquierda", coche);
        coche.AddComponent<StatusCoche>();
        coche.AddComponent<ControlSentidoVehiculo>();
        coche.AddComponent<ControlCochePlayer>();
        // ControlSonidosMotor looks up Sonido_Motor, which only the race scene creates.
        coche.AddComponent<ControlSonidosMotor>();

        var efectos = coche.AddComponent<EfectosCoche>();
        efectos.clip_tierra = new AudioClip("ruedas_tierra", 1f);
        efectos.clip_derrape_asfalto = new AudioClip("derrape_asfalto", 1f);
        // The four trail objects are made active and the six skid particle objects inactive.
        efectos.objeto_estela_ruedas_tierra_0 = Particulas("EstelaTierra0", coche, true);
        efectos.objeto_estela_ruedas_tierra_1 = Particulas("EstelaTierra1", coche, true);
        efectos.objeto_estela_ruedas_nieve_0 = Particulas("EstelaNieve0", coche, true);
        efectos.objeto_estela_ruedas_nieve_1 = Particulas("EstelaNieve1", coche, true);
        efectos.objeto_particulas_derrape_tierra_0 = Particulas("DerrapeTierra0", coche);
        efectos.objeto_particulas_derrape_tierra_1 = Particulas("DerrapeTierra1", coche);
        efectos.objeto_particulas_derrape_asfalto_0 = Particulas("DerrapeAsfalto0", coche);
        efectos.objeto_particulas_derrape_asfalto_1 = Particulas("DerrapeAsfalto1", coche);
        efectos.objeto_particulas_derrape_nieve_0 = Particulas("DerrapeNieve0", coche);
        efectos.objeto_particulas_derrape_nieve_1 = Particulas("DerrapeNieve1", coche);
        efectos.material_humo_drifting = new Material { name = "HumoDrifting" };
        efectos.volumen_motor_drifting = 1f;
        efectos.volumen_motor_normal = 0.6f;
        efectos.trail_derrape = Objeto("TrailDerrape", coche, false);
        efectos.shadow = Objeto("Sombra", coche);
        efectos.array_colores_drifting = new[] { Color.white, Color.black, new Color(0.8f, 0.8f, 0.8f), Color.blue, new Color(1, 0, 0), new Color(0, 1, 0), new Color(1, 1, 0) };

        var motor = coche.AddComponent<Motor>();
        motor.rpm_modo_0 = true;
        motor.clip_escape = new AudioClip("escape", 0.3f);
        motor.fuego_escape = Objeto("FuegoEscape", coche, false);

        var colisionador = coche.AddComponent<Collisionador>();
        colisionador.clip_impacto = new AudioClip("impacto", 0.5f);
        // A prefab passed with no path, whose factory builds an active Chispas particle object
        // with no parent.
        colisionador.particulas_impacto = Host.Prefab(null, () => Particulas("Chispas", null, true));
        return coche;
    }

    // A donut of four cones, placed by GeneradorEscenario.
    static GameObject CrearDonut()
    {
        // The object's name and tag are both GrupoConoDonut, and the tag is what GameLogic and
        // Programa count.
        var donut = Objeto("GrupoConoDonut", null, true, "GrupoConoDonut");
        var grupo = donut.AddComponent<GrupoConoDonut>();
        grupo.array_balizas_donut = new BalizaDonut[4];
        // Four cones, so GrupoConoDonut completes this donut, and adds its 12 beacons, once all
        // four report taken.
        for (int i = 0; i < 4; i++) grupo.array_balizas_donut[i] = Con<BalizaDonut>("ConoDonut" + i, donut);
        return donut;
    }

    static void CrearEscena()
    {
        // The three sounds stay at the root under fixed names that scripts find them by.
        Sonido("Sonido_Motor");
        Sonido("SonidoBaliza");
        Sonido("SonidoPowerUp");
        Con<Light>("Luz_1");
        // The spawn point sits half a unit above the origin.
        Objeto("PuntoInstanciarPlayer").transform.position = new Vector3(0, 0.5f, 0);
        // Programa finds this object by its name to give the wheels ground, and its tag is a
        // surface name that ParametrosCoche maps to a friction curve.
        Con<Collider>("Asfalto", null, true, "Asfalto");

        var pool = Con<PoolManager>("PoolManager");
        pool.punto_instanciacion_humo_derrape = Objeto("PuntoHumo");
        // The lifetime is set on the prefab object that Host.Prefab returns.
        pool.prefab_humo_derrape = Host.Prefab(null, () => Con<Reset>("HumoDerrape").gameObject);
        pool.prefab_humo_derrape.GetComponent<Reset>().tiempo_de_vida = 0.5f;

        // Made before GameLogic, whose Awake counts the donut groups this places.
        var generador = Con<GeneradorEscenario>("GeneradorEscenario");
        generador.fondo_entorno_0 = Objeto("Fondo0", null, false);
        generador.fondo_entorno_1 = Objeto("Fondo1", null, false);
        generador.fondo_entorno_2 = Objeto("Fondo2", null, false);
        generador.fondo_entorno_3 = Objeto("Fondo3", null, false);
        // The base tags are surface names ParametrosCoche recognises: Asfalto, BaseTierra,
        // BaseNieve, then Asfalto again.
        generador.base_entorno_0 = Objeto("Base0", null, false, "Asfalto");
        generador.base_entorno_1 = Objeto("Base1", null, false, "BaseTierra");
        generador.base_entorno_2 = Objeto("Base2", null, false, "BaseNieve");
        generador.base_entorno_3 = Objeto("Base3", null, false, "Asfalto");
        // The donut prefab is the only element prefab set here, as prefab_elemento_0.
        generador.prefab_elemento_0 = Host.Prefab(null, CrearDonut);
        generador.array_puntos_instanciar_elementos_0 = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            generador.array_puntos_instanciar_elementos_0[i] = Objeto("PuntoDonut" + i);
            // The points sit 40 units apart along x at z 80, so i = 2 lands at (80, 0, 80).
            generador.array_puntos_instanciar_elementos_0[i].transform.position = new Vector3(40 * i, 0, 80);
        }

        for (int i = 0; i < 6; i++)
        {
            // Each beacon is tagged Baliza, the tag Programa iterates to drive through them.
            var baliza = Con<BalizaGymcana>("Baliza" + i, null, true, "Baliza");
            // Only the third beacon, i = 2, is a power-up one.
            baliza.baliza_powerup = i == 2;
            baliza.particulas = Particulas("ParticulasBaliza" + i, baliza.gameObject);
        }

        var hud_donut = Con<HUDDonut>("HUDDonut");
        // The donut HUD's background and text start hidden.
        hud_donut.fondo_hud = Con<GUITexture>("FondoHUDDonut", hud_donut.gameObject, false);
        hud_donut.hud_info_donut = Texto("InfoDonut", hud_donut.gameObject, false);
        // Five textures, one more than a donut has cones.
        hud_donut.texturas_fondo_hud = new Texture2D[5];
        for (int i = 0; i < 5; i++) hud_donut.texturas_fondo_hud[i] = Textura("Donut" + i);

        var camara_exterior = Con<CamaraCarSmooth>("CamaraExterior");
        camara_exterior.smooth_rotacion = 0.01f;
        Con<CamaraCabina>("CamaraCabina");

        var render = Con<ConfiguracionRenderSetting>("ConfiguracionRenderSetting");
        render.iluminacion_color_despejado = new Color(0.4f, 0.4f, 0.4f);
        render.color_niebla_despejado = new Color(0.7f, 0.8f, 0.9f);
        render.intensidad_luz_despejado = 0.8f;
        render.array_skybox_soleado = new[] { new Material { name = "CieloSoleado" } };

        // This object must be named GameLogic, because ControlCochePlayer and Programa find
        // GestionarSalida on it by that name.
        var logica = Objeto("GameLogic");
        logica.AddComponent<GameLogic>();
        logica.AddComponent<CronometroCarrera>();
        var gui_carrera = logica.AddComponent<GUICarrera>();
        gui_carrera.guitext_mensaje = Texto("Mensaje");
        logica.AddComponent<GUIModoGymcana>().guitext_puntuacion_gymcana = Texto("PuntuacionGymcana");
        var salida = logica.AddComponent<GestionarSalida>();
        // The five lights are named Semaforo1 to Semaforo5 and start active; Programa counts how
        // many of them Find still sees.
        salida.semaforo_1 = Con<GUITexture>("Semaforo1");
        salida.semaforo_2 = Con<GUITexture>("Semaforo2");
        salida.semaforo_3 = Con<GUITexture>("Semaforo3");
        salida.semaforo_4 = Con<GUITexture>("Semaforo4");
        salida.semaforo_5 = Con<GUITexture>("Semaforo5");
        // PowerUps gets the same GUICarrera that shows the race messages.
        logica.AddComponent<PowerUps>().script_informacion_gui_carrera = gui_carrera;

        var hud_velocimetro = Objeto("HUDVelocimetro");
        var hud = hud_velocimetro.AddComponent<HUDAnalogico>();
        hud.textura_fondo = Textura("FondoCuentarrevoluciones");
        hud.textura_aguja = Textura("Aguja");
        hud.porcentaje_size = 0.2f;

        var indicador = Con<IndicadorDrifting>("IndicadorDrifting");
        // The drifting system object is the indicator's own object, with its two HUD parts as
        // children.
        indicador.sistema_indicador_drifting = indicador.gameObject;
        indicador.hud_indicador_drifting = Objeto("HUDIndicadorDrifting", indicador.gameObject);
        indicador.hud_minitutorial_drifting = Objeto("HUDMinitutorialDrifting", indicador.gameObject);

        Con<MostrarFPS>("FPS").MiSkin = Skin();

        var interfaz = Objeto("Interfaz");
        // Controles sits on Interfaz, but its buttons live under a separate Controles object, the
        // one the menu receives as controles.
        var controles = interfaz.AddComponent<Controles>();
        var objeto_controles = Objeto("Controles");
        // The bottom row is at viewport y 0.15: steering on the left at x 0.1 and 0.25, and
        // handbrake, brake and throttle on the right at 0.6, 0.75 and 0.9.
        controles.boton_acelerador = Boton("BotonAcelerador", 0.9f, 0.15f, objeto_controles);
        controles.boton_freno = Boton("BotonFreno", 0.75f, 0.15f, objeto_controles);
        controles.boton_izquierda = Boton("BotonIzquierda", 0.1f, 0.15f, objeto_controles);
        controles.boton_derecha = Boton("BotonDerecha", 0.25f, 0.15f, objeto_controles);
        controles.boton_freno_mano = Boton("BotonFrenoMano", 0.6f, 0.15f, objeto_controles);

        var cambio_camara = interfaz.AddComponent<CambioCamara>();
        cambio_camara.boton_cambio_camara = Boton("BotonCambioCamara", 0.1f, 0.9f);

        var menu = interfaz.AddComponent<MenuAjustes_Y_Pausa>();
        menu.mi_skin = Skin();
        // The menu holds the same camera button that CambioCamara uses, not a second one.
        menu.boton_cambio_camara = cambio_camara.boton_cambio_camara;
        menu.boton_menu_ajustes = Boton("BotonMenuAjustes", 0.9f, 0.9f);
        // The pause menu's own buttons, marks and texts start inactive.
        menu.boton_main_menu = Boton("BotonMainMenu", 0.3f, 0.3f, null, false);
        menu.boton_continuar = Boton("BotonContinuar", 0.7f, 0.3f, null, false);
        menu.boton_ayuda_direccion = Boton("BotonAyudaDireccion", 0.8f, 0.6f, null, false);
        menu.boton_restaurar = Boton("BotonRestaurar", 0.8f, 0.45f, null, false);
        menu.boton_sonido_motor = Boton("BotonSonidoMotor", 0.5f, 0.6f, null, false);
        menu.boton_sonido_musica = Boton("BotonSonidoMusica", 0.5f, 0.45f, null, false);
        menu.guitext_boton_main_menu = Texto("TextoMainMenu", null, false);
        menu.guitext_boton_continuar = Texto("TextoContinuar", null, false);
        menu.marcar_silenciar_sonido_motor = Con<GUITexture>("MarcaSonidoMotor", null, false);
        menu.marcar_silenciar_sonido_musica = Con<GUITexture>("MarcaSonidoMusica", null, false);
        menu.gui_seleccion_ayuda_direccion = Con<GUITexture>("MarcaAyudaDireccion", null, false);
        // The two settings texts are created active but sit under the inactive TextosAjustes, so
        // they stay hidden along with it.
        menu.textos = Objeto("TextosAjustes", null, false);
        menu.guitext_ayuda_direccion = Texto("TextoAyudaDireccion", menu.textos);
        menu.guitext_restaurar_configuracion = Texto("TextoRestaurar", menu.textos);
        // The menu also gets the speedometer object and the control button group built above.
        menu.hud_velocimetro = hud_velocimetro;
        menu.fondo_oscuro = Con<GUITexture>("FondoOscuro", null, false);
        menu.musica_escena = Sonido("MusicaEscena").gameObject;
        menu.controles = objeto_controles;

        Con<ConfiguradorPartida>("ConfiguradorPartida");
    }

    static void CrearResultado()
    {
        // Programa reads back the Texto and Valor object names made here and the three stars named
        // Estrella1 to Estrella3.
        var resultado = Con<EscenaResultadoPruebaGymcana>("EscenaResultado");
        // The click sound sits on the results object itself.
        resultado.gameObject.AddComponent<AudioSource>().clip = new AudioClip("click", 0.2f);
        // A stopwatch of its own, separate from the one on the race scene's GameLogic.
        resultado.script_cronometro = resultado.gameObject.AddComponent<CronometroCarrera>();
        resultado.guitext_texto_experiencia_conseguida = Texto("TextoExperienciaConseguida");
        resultado.guitext_texto_experiencia_total = Texto("TextoExperienciaTotal");
        resultado.guitext_texto_tiempo_realizado = Texto("TextoTiempoRealizado");
        resultado.guitext_texto_tiempo_limite = Texto("TextoTiempoLimite");
        resultado.guitext_valor_experiencia_conseguida = Texto("ValorExperienciaConseguida");
        resultado.guitext_valor_experiencia_total = Texto("ValorExperienciaTotal");
        resultado.guitext_valor_tiempo_realizado = Texto("ValorTiempoRealizado");
        resultado.guitext_valor_tiempo_limite = Texto("ValorTiempoLimite");
        resultado.guitexture_estrella_1 = Con<GUITexture>("Estrella1");
        resultado.guitexture_estrella_2 = Con<GUITexture>("Estrella2");
        resultado.guitexture_estrella_3 = Con<GUITexture>("Estrella3");
        resultado.textura_estrella = Textura("Estrella");
        resultado.textura_hueco_estrella = Textura("HuecoEstrella");
    }
}
