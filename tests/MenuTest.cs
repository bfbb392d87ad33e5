/*
 * Drives each menu screen through the test Host. Screens are either built in place with Pantalla
 * or registered as scenes and loaded. Taps, slider moves, grid picks, held keys and elapsed time
 * are then simulated. Results are read back from component fields, drawn labels, PlayerPrefs,
 * VariablesGlobales and Application.loadedLevelName. Prueba's constructor resets the Host and the
 * global values before each test, so values set here carry over only within one test. After a tap,
 * Host.Run(0.3f) gives a pending scene change time to happen before the level name is checked.
 */
using System;
using UnityEngine;
using Xunit;
using static EscenaCarrera;

public class MenuTest : Prueba
{
    // Builds one screen as its scene holds it; the screen's own sound sits beside it.
    static T Pantalla<T>(Action<T> inspector) where T : Component
    {
        // The screen is captured from inside the Host.Build callback, so the caller gets it back
        // already filled in by the inspector. The inspector runs after the AudioSource is added,
        // so that sound is already in place when the fields are set.
        T pantalla = null;
        Host.Build(() =>
        {
            pantalla = Con<T>(typeof(T).Name);
            pantalla.gameObject.AddComponent<AudioSource>().clip = new AudioClip("click", 0.2f);
            inspector(pantalla);
        });
        return pantalla;
    }

    [Fact]
    public void SplashSetsTheLanguageAndOpensTheMainMenuAfterThreeSeconds()
    {
        // Spanish is set before the splash is built, so the subtitle reflects that language as
        // soon as it is read. The later English call shows that EstablecerIdioma reads the system
        // language again each time it runs.
        Application.systemLanguage = SystemLanguage.Spanish;
        var splash = Pantalla<EscenaPresentacion>(s => s.subtitulo = Texto("Subtitulo"));
        Assert.Equal("presenta", splash.subtitulo.text);
        // After 2.9 seconds the scene is still unchanged, and after 0.2 more (3.1 in all) the main
        // menu is open. So the switch happens between those two times.
        Host.Run(2.9f);
        Assert.Equal("", Application.loadedLevelName);
        Host.Run(0.2f);
        Assert.Equal("MENU_PRINCIPAL", Application.loadedLevelName);

        Application.systemLanguage = SystemLanguage.English;
        TextoJuego.EstablecerIdioma();
        Assert.Equal("presents", TextoJuego.presenta);
    }

    /// <summary>
    /// Builds the privacy notice with its OK button, info link, labels and window. The info link
    /// gets a 200 by 40 screen rectangle at the origin for Host.Tap to aim at.
    /// </summary>
    static AvisoCookies Aviso()
    {
        return Pantalla<AvisoCookies>(a =>
        {
            a.boton_ok = Boton("Ok", 0.5f, 0.3f);
            a.guitext_mas_info = Texto("MasInfo");
            a.guitext_mas_info.screenRect = new Rect(0, 0, 200, 40);
            a.guitext_boton_aceptar = Texto("Aceptar");
            a.guitext_mensaje_cookies = Texto("MensajeCookies");
            a.ventana = Objeto("Ventana");
        });
    }

    [Fact]
    public void PrivacyNoticeOpensTheAddressAndIsAcceptedWithOk()
    {
        var aviso = Aviso();
        // One frame lets the notice decide whether its window shows.
        Host.Frame();
        Assert.True(aviso.ventana.activeSelf);
        Assert.Equal(TextoJuego.texto_aviso_cookies, aviso.guitext_mensaje_cookies.text);
        Host.Tap(aviso.guitext_mas_info);
        // Three frames pass before the opened addresses are counted, and exactly one must have
        // been opened by the info link.
        Host.Frames(3);
        Assert.Single(Host.OpenedURLs);
        Host.Tap(aviso.boton_ok);
        // The "false" fallback makes this check fail unless tapping OK stored the acceptance.
        Assert.Equal("true", PlayerPrefs.GetString("AvisoCookiesAceptado", "false"));
        Assert.Equal("MENU_PRINCIPAL", Application.loadedLevelName);
    }

    [Fact]
    public void AcceptedPrivacyNoticeIsSkipped()
    {
        // With the acceptance stored first, the notice keeps its window hidden and still moves on
        // to the main menu once a little over three seconds have passed.
        PlayerPrefs.SetString("AvisoCookiesAceptado", "true");
        var aviso = Aviso();
        Host.Frame();
        Assert.False(aviso.ventana.activeSelf);
        Host.Run(3.1f);
        Assert.Equal("MENU_PRINCIPAL", Application.loadedLevelName);
    }

    [Fact]
    public void MenuBarOpensEachSceneAndHidesMainMenuAndBackOnTheMainMenu()
    {
        BarraMenu barra = null;
        // One builder serves all three registered scenes, so the same bar is tested under each
        // scene name. barra is reassigned each time one of those scenes loads.
        Action escena = () =>
        {
            barra = Con<BarraMenu>("BarraMenu");
            barra.gameObject.AddComponent<AudioSource>().clip = new AudioClip("click", 0.2f);
            barra.boton_logros = Boton("Logros", 0.2f, 0.1f);
            barra.boton_options = Boton("Options", 0.4f, 0.1f);
            barra.boton_menu_principal = Boton("MenuPrincipal", 0.6f, 0.1f);
            barra.boton_atras = Boton("Atras", 0.8f, 0.1f);
        };
        Host.RegisterScene("MENU_PRINCIPAL", escena);
        Host.RegisterScene("MENU_OPTIONS_CONTROL_SETTINGS", escena);
        Host.RegisterScene("ESCENA_SELECCION_COCHE", escena);

        Host.LoadScene("MENU_PRINCIPAL");
        Host.Frame();
        Assert.False(barra.boton_menu_principal.gameObject.activeSelf);
        Assert.False(barra.boton_atras.gameObject.activeSelf);
        Host.Tap(barra.boton_logros);
        Host.Run(0.3f);
        Assert.Equal("ESCENA_LOGROS_Y_ESTADISTICAS", Application.loadedLevelName);

        // Each triple is the scene to load, the button to tap and the scene expected 0.3 seconds
        // later. Back from control settings returns to options. From car selection, both back and
        // main menu go to the interstitial scene.
        foreach (var paso in new[] { Tuple.Create("MENU_PRINCIPAL", "Options", "MENU_OPTIONS"), Tuple.Create("MENU_OPTIONS_CONTROL_SETTINGS", "Atras", "MENU_OPTIONS"),
            Tuple.Create("ESCENA_SELECCION_COCHE", "Atras", "ESCENA_INTERMEDIA_INTERSTICIAL"), Tuple.Create("ESCENA_SELECCION_COCHE", "MenuPrincipal", "ESCENA_INTERMEDIA_INTERSTICIAL") })
        {
            Host.LoadScene(paso.Item1);
            Host.Frame();
            // Tap finds the button by its object name, which is the name passed to Boton in the
            // builder.
            Tap(paso.Item2);
            Host.Run(0.3f);
            Assert.Equal(paso.Item3, Application.loadedLevelName);
        }
    }

    [Fact]
    public void OptionsOpenControlSettingsOrGearboxTuning()
    {
        // The options screen is rebuilt on each load of MENU_OPTIONS, so the second load starts
        // fresh before the gearbox tap.
        Action escena = () => Pantalla<EscenaOpciones>(o =>
        {
            o.boton_control_settings = Boton("ControlSettings", 0.3f, 0.5f);
            o.boton_reglajes_caja_cambios = Boton("ReglajesCajaCambios", 0.7f, 0.5f);
            o.titulo = Texto("Titulo");
        });
        Host.RegisterScene("MENU_OPTIONS", escena);
        Host.LoadScene("MENU_OPTIONS");
        // The title is checked straight after LoadScene, with no Host.Frame in between.
        Assert.Equal("OPTIONS", En<GUIText>("Titulo").text);
        Tap("ControlSettings");
        Host.Run(0.3f);
        Assert.Equal("MENU_OPTIONS_CONTROL_SETTINGS", Application.loadedLevelName);
        Host.LoadScene("MENU_OPTIONS");
        Tap("ReglajesCajaCambios");
        Host.Run(0.3f);
        Assert.Equal("ESCENA_REGLAJES_CAJA_CAMBIOS", Application.loadedLevelName);
    }

    [Fact]
    public void ControlSettingsPickAModeShowItAndSaveIt()
    {
        var ajustes = Pantalla<EscenaOpcionesControlSetting>(c =>
        {
            c.boton_control_botones_0 = Boton("Botones0", 0.2f, 0.5f);
            c.boton_control_botones_1 = Boton("Botones1", 0.5f, 0.5f);
            c.boton_control_volante_joystick = Boton("Volante", 0.8f, 0.5f);
            c.boton_guardar_configuracion = Boton("Guardar", 0.5f, 0.1f);
            c.guitext_boton_guardar_configuracion = Texto("TextoGuardar");
            c.simbolo_activo_buttons_0 = Con<GUITexture>("Simbolo0");
            c.simbolo_activo_buttons_1 = Con<GUITexture>("Simbolo1");
            c.simbolo_activo_joystick = Con<GUITexture>("SimboloVolante");
            c.info_control = Texto("InfoControl");
            c.titulo = Texto("Titulo");
        });
        // Before any tap, the info text shows the first buttons mode. Picking the wheel swaps the
        // text and the active symbol at once. The "none" fallback shows that nothing reaches
        // PlayerPrefs until Guardar stores "Volante" and returns to options.
        Assert.Equal("Buttons mode 1 - Accelerator Manual", ajustes.info_control.text);
        Tap("Volante");
        Assert.Equal("Steering Wheel", ajustes.info_control.text);
        Assert.True(ajustes.simbolo_activo_joystick.enabled);
        Assert.False(ajustes.simbolo_activo_buttons_0.enabled);
        Assert.Equal("none", PlayerPrefs.GetString("Control", "none"));
        Tap("Guardar");
        Assert.Equal("Volante", PlayerPrefs.GetString("Control", "none"));
        Host.Run(0.3f);
        Assert.Equal("MENU_OPTIONS", Application.loadedLevelName);
    }

    /// <summary>
    /// Builds the rally gearbox tuning screen and runs one frame, so its GUI draws the gear labels
    /// that Etiquetas reads.
    /// </summary>
    static void Reglajes()
    {
        Pantalla<EscenaReglajesCajaCambios>(r =>
        {
            r.tipo_reglajes = TipoReglajes.Rally;
            r.mi_skin = Skin();
            r.boton_guardar_configuracion = Boton("Guardar", 0.3f, 0.1f);
            r.boton_restaurar_reglajes = Boton("Restaurar", 0.7f, 0.1f);
            r.guitext_boton_guardar_configuracion = Texto("TextoGuardar");
            r.titulo = Texto("Titulo");
        });
        Host.Frame();
    }

    [Fact]
    public void GearboxTuningSlidesEachGearWithinItsLimitsSavesAndRestores()
    {
        Reglajes();
        // Etiquetas joins the drawn texts with "|", so the defaults read gear 1 at 50 and gear 2
        // at 80 Km/h.
        Assert.StartsWith("Gear 1|50 Km/h|Gear 2|80 Km/h|", Etiquetas());
        // Moving slider 0 to 65.7 shows 65, so the value is cut down to a whole number. Pushing
        // slider 5 to 999 stops at 230, the sixth gear's upper limit.
        Host.MoveSlider(0, 65.7f);
        Host.MoveSlider(5, 999);
        Host.Frame();
        Assert.Contains("Gear 1|65 Km/h|", Etiquetas());
        Assert.Contains("Gear 6|230 Km/h", Etiquetas());
        // Restaurar brings gear 1 back to 50. Gear 6 also returns to its default, as the 200 saved
        // later shows.
        Tap("Restaurar");
        Assert.Contains("Gear 1|50 Km/h|", Etiquetas());

        // Only gear 1 is changed after the restore, so saving stores 65 for gear 1 and the default
        // 200 for gear 6. Rebuilding the screen afterwards reads the saved 65 back.
        Host.MoveSlider(0, 65);
        Host.Frame();
        Tap("Guardar");
        Assert.Equal(65f, PlayerPrefs.GetFloat("Marcha_1", 0));
        Assert.Equal(200f, PlayerPrefs.GetFloat("Marcha_6", 0));
        Host.Run(0.3f);
        Assert.Equal("ESCENA_INTERMEDIA_INTERSTICIAL", Application.loadedLevelName);
        Reglajes();
        Assert.StartsWith("Gear 1|65 Km/h|", Etiquetas());
    }

    [Fact]
    public void SmokeColourPickedLandsInTheGlobalValue()
    {
        // Seven colour textures give the picker its choices. Prueba sets the global to 0, yet two
        // frames leave it at 2, so the screen sets its own start value. Picking cell 5 of grid 0
        // then stores 5.
        Pantalla<ColorHumoDrift>(c =>
        {
            c.mi_skin = Skin();
            c.array_colores = new Texture2D[7];
        });
        Host.Frames(2);
        Assert.Equal(2, VariablesGlobales.color_humo_drifting);
        Host.PickGrid(0, 5);
        Host.Frames(2);
        Assert.Equal(5, VariablesGlobales.color_humo_drifting);
    }

    static EscenaSeleccionCoche Seleccion()
    {
        // Builds car selection with six models, only the first active, and six stat bar groups.
        // One frame then lets the screen show the current car.
        var seleccion = Pantalla<EscenaSeleccionCoche>(s =>
        {
            s.guitext_velocidad_maxima = Texto("VelocidadMaxima");
            s.guitext_caja_cambios = Texto("CajaCambios");
            s.guitext_potencia = Texto("Potencia");
            s.guitext_aerodinamica = Texto("Aerodinamica");
            s.array_modelos_coches = new GameObject[6];
            s.array_barras_caracteristicas_coches = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                s.array_modelos_coches[i] = Objeto("Modelo" + i, null, i == 0);
                s.array_barras_caracteristicas_coches[i] = Objeto("Barras" + i);
            }
            s.texto_experiencia = Texto("Experiencia");
            s.texto_desbloqueo = Texto("Desbloqueo");
            s.boton_iniciar_carrera = Boton("Iniciar", 0.5f, 0.1f);
            s.guitext_boton_iniciar_carrera = Texto("TextoIniciar");
            s.boton_flecha_derecha = Boton("Derecha", 0.9f, 0.5f);
            s.boton_flecha_izquierda = Boton("Izquierda", 0.1f, 0.5f);
            s.clip_sonido_boton = new AudioClip("click", 0.2f);
        });
        Host.Frame();
        return seleccion;
    }

    [Fact]
    public void CarSelectionCyclesCarsAndStartsOnlyAnUnlockedOne()
    {
        // Experience starts at 0 here and car 1 needs 5000, so tapping Iniciar on car 1 leaves the
        // scene unchanged.
        var seleccion = Seleccion();
        Assert.Equal("EXP: 0", seleccion.texto_experiencia.text);
        Assert.False(seleccion.array_barras_caracteristicas_coches[1].activeSelf);
        Tap("Derecha");
        Assert.True(seleccion.array_modelos_coches[1].activeSelf);
        Assert.False(seleccion.array_modelos_coches[0].activeSelf);
        Assert.True(seleccion.array_barras_caracteristicas_coches[1].activeSelf);
        Assert.Equal("5000 EXP UNLOCK", seleccion.texto_desbloqueo.text);
        Tap("Iniciar");
        Host.Run(0.3f);
        Assert.Equal("", Application.loadedLevelName);

        // Two left taps from car 1 go to 0 and then wrap round to 5, the last of six. One right
        // tap wraps back to 0. That clears the unlock text, and starting then stores car 0 and
        // opens the challenges menu.
        Tap("Izquierda");
        Tap("Izquierda");
        Assert.True(seleccion.array_modelos_coches[5].activeSelf);
        Tap("Derecha");
        Assert.Equal("", seleccion.texto_desbloqueo.text);
        Tap("Iniciar");
        Host.Run(0.3f);
        Assert.Equal(0, VariablesGlobales.coche_seleccionado);
        Assert.Equal("MENU_DESAFIOS", Application.loadedLevelName);
    }

    [Fact]
    public void EnoughExperienceUnlocksTheNextCar()
    {
        // 5000 experience is exactly the amount car 1 shows it needs, and it is enough, so equal
        // experience unlocks the car.
        PlayerPrefs.SetInt("EXP", 5000);
        Seleccion();
        Tap("Derecha");
        Tap("Iniciar");
        Host.Run(0.3f);
        Assert.Equal(1, VariablesGlobales.coche_seleccionado);
        Assert.Equal("MENU_DESAFIOS", Application.loadedLevelName);
    }

    [Fact]
    public void TutorialContinueOpensTheActiveChallenge()
    {
        // Challenge 2, set beforehand, decides which playable scene loads after Continue.
        VariablesGlobales.desafio_activo = 2;
        var precarga = Pantalla<EscenaPrecarga>(p =>
        {
            p.boton_continuar = Boton("Continuar", 0.5f, 0.1f);
            p.texto_boton_continuar = Texto("TextoContinuar");
            p.titulo = Texto("Titulo");
            p.gui_tutorial = Con<GUITexture>("Tutorial");
            p.gui_loading = Texto("Loading");
        });
        Host.Frame();
        Assert.Equal("Continue", precarga.texto_boton_continuar.text);
        // Continue hides its button and shows the loading text at once. The scene then loads
        // within the next 1.1 seconds.
        Tap("Continuar");
        Assert.False(precarga.boton_continuar.gameObject.activeSelf);
        Assert.True(precarga.gui_loading.enabled);
        Host.Run(1.1f);
        Assert.Equal("ESCENA_JUGABLE_2", Application.loadedLevelName);
    }

    /// <summary>
    /// Builds a three-character pattern from star 1 to star 3: "*" for each star whose texture is
    /// named Estrella, "-" for any other.
    /// </summary>
    static string Estrellas()
    {
        string estrellas = "";
        for (int i = 1; i <= 3; i++) estrellas += En<GUITexture>("Estrella" + i).texture.name == "Estrella" ? "*" : "-";
        return estrellas;
    }

    [Fact]
    public void ResultsGiveStarsAndExperienceFromTheTimeAgainstTheLimit()
    {
        // The 30 seconds taken is under the 61.2 second limit (34 × 1.8). That gives three stars
        // and 1000 experience, which on top of the stored 500 makes 1500. Times show as minutes,
        // seconds and hundredths: 30 becomes 00:30:00 and 61.2 becomes 01:01:20.
        PlayerPrefs.SetInt("EXP", 500);
        VariablesGlobales.tiempo_final_prueba = 30f;
        VariablesGlobales.tiempo_limite_prueba = 34 * 1.8f;
        Host.LoadScene(EscenaCarrera.Resultado);
        Host.Frame();
        Assert.Equal("***", Estrellas());
        Assert.Equal("1000", En<GUIText>("ValorExperienciaConseguida").text);
        Assert.Equal("1500", En<GUIText>("ValorExperienciaTotal").text);
        Assert.Equal("00:30:00", En<GUIText>("ValorTiempoRealizado").text);
        Assert.Equal("01:01:20", En<GUIText>("ValorTiempoLimite").text);
        Assert.Equal("Time limit: ", En<GUIText>("TextoTiempoLimite").text);
        Assert.Equal(1, PlayerPrefs.GetInt("CarrerasTresEstrellas"));
    }

    [Fact]
    public void StarBandsAreInclusiveAtFifteenAndThirtySecondsOver()
    {
        VariablesGlobales.tiempo_limite_prueba = 60f;
        // With a 60 second limit, finishing on the limit gives three stars. Exactly 15 over still
        // gives two, exactly 30 over still gives one, and 90.5 gives none. The four awards, 1000 +
        // 200 + 50 + 0, add up to the 1250 checked below, and only the last run counts as a
        // zero-star race.
        foreach (var caso in new[] { Tuple.Create(60f, "***", "1000"), Tuple.Create(75f, "**-", "200"), Tuple.Create(90f, "*--", "50"), Tuple.Create(90.5f, "---", "0") })
        {
            VariablesGlobales.tiempo_final_prueba = caso.Item1;
            Host.LoadScene(EscenaCarrera.Resultado);
            Host.Frame();
            Assert.Equal(caso.Item2, Estrellas());
            Assert.Equal(caso.Item3, En<GUIText>("ValorExperienciaConseguida").text);
        }
        Assert.Equal(1250, PlayerPrefs.GetInt("EXP"));
        Assert.Equal(1, PlayerPrefs.GetInt("CarrerasCeroEstrellas"));
    }

    [Fact]
    public void HardwareKeysKeepOneCopyAcrossScenesGoBackAndQuit()
    {
        // The hardware-key object is tagged BotonesHard so its copies can be counted. Loading the
        // scene twice must still leave just one.
        Action escena = () => Con<BotonesHard>("BotonesHard", null, true, "BotonesHard");
        Host.RegisterScene("MENU_OPTIONS", escena);
        Host.LoadScene("MENU_OPTIONS");
        Host.Frame();
        Host.LoadScene("MENU_OPTIONS");
        Host.Frame();
        Assert.Single(GameObject.FindGameObjectsWithTag("BotonesHard"));

        // Escape stays in HeldKeys when Home is added. Escape alone opens the main menu without
        // quitting, and the single tagged object survives that scene change.
        Host.HeldKeys.Add(KeyCode.Escape);
        Host.Frame();
        Assert.Equal("MENU_PRINCIPAL", Application.loadedLevelName);
        Assert.Single(GameObject.FindGameObjectsWithTag("BotonesHard"));
        Assert.False(Host.QuitCalled);
        Host.HeldKeys.Add(KeyCode.Home);
        Host.Frame();
        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void ScreenHelpersPulseCentreCountFramesAndSelfDestruct()
    {
        GUIText texto = null, posicionado = null;
        GUITexture textura = null, fondo = null;
        GameObject efimero = null;
        // Builds several small helpers in one scene: two pulsing displays, a label placed against
        // a background, a Player-tagged car, an FPS display, and an object that removes itself
        // after 1 second.
        Host.Build(() =>
        {
            texto = Texto("Pulso");
            texto.color = new Color(1, 1, 1, 0.5f);
            var pulso = texto.gameObject.AddComponent<IluminacionPeriodicaGUIText>();
            pulso.velocidad = 3;
            pulso.rango = 0.3f;
            textura = Con<GUITexture>("PulsoTextura");
            var pulso_textura = textura.gameObject.AddComponent<IluminacionPeriodicaGUITexture>();
            pulso_textura.velocidad = 3;
            pulso_textura.rango = 0.3f;
            fondo = Con<GUITexture>("Fondo");
            fondo.pixelInset = new Rect(0, 100, 200, 60);
            posicionado = Texto("Posicionado");
            posicionado.gameObject.AddComponent<PosicionadorGUITextRelativoFondo>().fondo_guitexture = fondo;
            Objeto("Coche", null, true, "Player");
            Con<MostrarFPS>("FPS").MiSkin = Skin();
            efimero = Objeto("Efimero");
            efimero.AddComponent<Autodestruir>().tiempo = 1;
        });
        // After 0.5 seconds both pulsing alphas have moved off 0.5 but stay within 0.5 ± 0.3. The
        // label's offset of 130 is the background's 100 plus half its height of 60, which is its
        // vertical centre.
        Host.Run(0.5f);
        Assert.InRange(texto.color.a, 0.2f, 0.8f);
        Assert.NotEqual(0.5f, texto.color.a, 2);
        Assert.NotEqual(0.5f, textura.color.a, 2);
        Assert.Equal(130f, posicionado.pixelOffset.y);
        // At 0.6 seconds the FPS display reads 60.00 and the self-destructing object still exists.
        // By 1.1 seconds it is gone, which Unity's bool conversion of a destroyed object reports
        // as false.
        Host.Run(0.1f);
        Assert.Contains("FPS : 60.00", Etiquetas());
        Assert.True(efimero);
        Host.Run(0.5f);
        Assert.False(efimero);
    }
}
