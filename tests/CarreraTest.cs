using System.Linq;
using UnityEngine;
using Xunit;

public class CarreraTest : Prueba
{
    static GameLogic Logica { get { return En<GameLogic>("GameLogic"); } }
    static string Texto(string nombre) { return En<GUIText>(nombre).text; }

    [Fact]
    public void OneSceneryShowsWithItsGroundAndTheDonutsCountAsTwelveBeacons()
    {
        Cargar();
        var generador = En<GeneradorEscenario>("GeneradorEscenario");
        GameObject[] fondos = { generador.fondo_entorno_0, generador.fondo_entorno_1, generador.fondo_entorno_2, generador.fondo_entorno_3 };
        GameObject[] bases = { generador.base_entorno_0, generador.base_entorno_1, generador.base_entorno_2, generador.base_entorno_3 };
        // Exactly one of the four backdrops is active, and each ground base is active just when
        // its backdrop is, so they come as a pair.
        Assert.Single(fondos, f => f.activeSelf);
        Assert.Equal(fondos.Select(f => f.activeSelf), bases.Select(b => b.activeSelf));
        int donuts = GameObject.FindGameObjectsWithTag("GrupoConoDonut").Length;
        // Six single beacons plus twelve for each donut group; for example, two groups would give
        // 6 + 24 = 30.
        Assert.Equal(6 + 12 * donuts, Logica.GetNumeroBalizasGymcana());
        // Fog, skybox and light are read only after a first frame, so the scene is allowed to
        // apply them during that frame rather than on load.
        Host.Frame();
        Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
        Assert.Equal(1500f, RenderSettings.fogEndDistance);
        Assert.Equal("CieloSoleado", RenderSettings.skybox.name);
        Assert.Equal(0.8f, En<Light>("Luz_1").intensity);
    }

    [Fact]
    public void EveryRunHasAScenery()
    {
        // Seeds 0 to 39. Setting the seed before each load makes each scenery pick repeatable, so
        // a failing seed can be replayed.
        for (int semilla = 0; semilla < 40; semilla++)
        {
            UnityEngine.Random.seed = semilla;
            Cargar();
            var generador = En<GeneradorEscenario>("GeneradorEscenario");
            Assert.Single(new[] { generador.fondo_entorno_0, generador.fondo_entorno_1, generador.fondo_entorno_2, generador.fondo_entorno_3 }, f => f.activeSelf);
        }
    }

    [Fact]
    public void StartLightsComeOnOneASecondAndReleaseTheCarAtSevenWithTheStopwatch()
    {
        Cargar();
        var salida = En<GestionarSalida>("GameLogic");
        var crono = En<CronometroCarrera>("GameLogic");
        // At 2.1 s only the first light is on. At 6.1 s all five are on and the car is still held.
        // At 7.1 s the car is free, the fifth light is gone and the stopwatch shows under 0.1,
        // which puts the release near 7 s.
        Host.Run(2.1f);
        Assert.NotNull(GameObject.Find("Semaforo1"));
        Assert.Null(GameObject.Find("Semaforo2"));
        Host.Run(4);
        Assert.Equal(5, Enumerable.Range(1, 5).Count(i => GameObject.Find("Semaforo" + i) != null));
        Assert.False(salida.GetSalidaPermitida());
        Host.Run(1);
        Assert.True(salida.GetSalidaPermitida());
        Assert.Null(GameObject.Find("Semaforo5"));
        Assert.InRange(crono.TiempoCronoNumerico(), 0f, 0.1f);
        // One more second brings the stopwatch to about 1; the band from 0.98 to 1.1 leaves room
        // for timing slack on both sides.
        Host.Run(1);
        Assert.InRange(crono.TiempoCronoNumerico(), 0.98f, 1.1f);
    }

    [Fact]
    public void StopwatchShowsMinutesSecondsAndHundredths()
    {
        Cargar();
        var crono = En<CronometroCarrera>("GameLogic");
        // The text is minutes:seconds:hundredths, two digits each: 61.25 s is 1 min, 1 s and 25
        // hundredths.
        Assert.Equal("01:01:25", crono.ConvertirFloatATiempoExacto(61.25f));
        Assert.Equal("00:00:00", crono.ConvertirFloatATiempoExacto(0));
        // 34 * 1.8f is a float product close to 61.2, and the expected text asks for 20
        // hundredths, so a value a hair off 61.2 must still read 20, not 19.
        Assert.Equal("01:01:20", crono.ConvertirFloatATiempoExacto(34 * 1.8f));
        // 605.07 s is 10 min, 5 s and 7 hundredths, padded to 07.
        Assert.Equal("10:05:07", crono.ConvertirFloatATiempoExacto(605.07f));
    }

    [Fact]
    public void AMessageShowsForItsSecondsAndANewerOneIsNotClearedEarly()
    {
        Cargar();
        var gui = En<GUICarrera>("GameLogic");
        // A is shown for 1 s from time 0 and B for 1 s from 0.5. At 1.1 s A's second is over, yet
        // B must still show, so A's expiry must not clear a newer message. At 1.6 s B's own
        // second, which ended at 1.5, is over and the text is empty.
        gui.MostrarNuevoMensaje("A", 1);
        Host.Run(0.5f);
        Assert.Equal("A", Texto("Mensaje"));
        gui.MostrarNuevoMensaje("B", 1);
        Host.Run(0.6f);
        Assert.Equal("B", Texto("Mensaje"));
        Host.Run(0.5f);
        Assert.Equal("", Texto("Mensaje"));
    }

    [Fact]
    public void ABeaconCountsOnceAndOnlyWhileDrifting()
    {
        Cargar();
        // 7.1 s puts the car past its release near 7 s. The first trigger comes before any drift
        // and is not counted. The two triggers during the drift count as one.
        Host.Run(7.1f);
        var colisionador = Coche.GetComponent<Collider>();
        GameObject baliza = GameObject.Find("Baliza0");
        baliza.SendMessage("OnTriggerEnter", colisionador);
        Assert.Equal(0, GameLogic.variable_contador_balizas_gymcana);
        Derrapar();
        baliza.SendMessage("OnTriggerEnter", colisionador);
        baliza.SendMessage("OnTriggerEnter", colisionador);
        Host.Frame();
        Assert.Equal(1, GameLogic.variable_contador_balizas_gymcana);
        Assert.False(baliza.activeSelf);
        Assert.Contains("SonidoBaliza", Host.Played);
        Assert.Equal(TextoJuego.balizas + ": 1 / " + Logica.GetNumeroBalizasGymcana(), Texto("PuntuacionGymcana"));
    }

    [Fact]
    public void APowerUpBeaconAddsFiftyTorqueForThirtySeconds()
    {
        Cargar();
        // There is no wait for the release here; the power-up beacon is taken straight after
        // loading, during a drift. It lifts torque to 200, and after its 30 s the stored original
        // reads 150, so the bonus is 50.
        Derrapar();
        GameObject.Find("Baliza2").SendMessage("OnTriggerEnter", Coche.GetComponent<Collider>());
        Host.Frame();
        Assert.Equal(200f, Parametros.engine_torque);
        Assert.Equal(TextoJuego.mensaje_powerup, Texto("Mensaje"));
        Assert.Contains("SonidoPowerUp", Host.Played);
        Host.Run(30);
        Assert.Equal(150f, Parametros.GetEngineTorqueOriginal());
    }

    /// <summary>
    /// The cones of the first object tagged GrupoConoDonut; both donut tests work on this one
    /// group.
    /// </summary>
    static BalizaDonut[] Conos() { return GameObject.FindGameObjectsWithTag("GrupoConoDonut")[0].GetComponent<GrupoConoDonut>().array_balizas_donut; }

    [Fact]
    public void ADonutTakenInOneDriftAddsTwelveBeaconsOnce()
    {
        Cargar();
        Derrapar();
        var hud = En<HUDDonut>("HUDDonut");
        var colisionador = Coche.GetComponent<Collider>();
        BalizaDonut[] conos = Conos();
        // One cone shows the donut HUD with image Donut1, and two show Donut2 in the next test, so
        // the image follows the cones taken. The remaining cones complete the group, and three
        // frames later its twelve beacons are in the count once.
        conos[0].gameObject.SendMessage("OnTriggerEnter", colisionador);
        Host.Frame();
        Assert.True(hud.fondo_hud.gameObject.activeSelf);
        Assert.Equal("Donut1", hud.fondo_hud.texture.name);
        foreach (BalizaDonut cono in conos.Skip(1)) cono.gameObject.SendMessage("OnTriggerEnter", colisionador);
        Host.Frames(3);
        Assert.Equal(12, GameLogic.variable_contador_balizas_gymcana);
        Assert.Equal("Completed!\nx12 Beacons", hud.hud_info_donut.text);
        Assert.Equal("Donut4", hud.fondo_hud.texture.name);
    }

    [Fact]
    public void ADonutLeftWhenTheDriftEndsGivesItsConesBack()
    {
        Cargar();
        Derrapar();
        var hud = En<HUDDonut>("HUDDonut");
        BalizaDonut[] conos = Conos();
        // Two cones are taken. Setting the wheels back to asphalt with 0 ends the drift. 0.1 s
        // later every cone is free again, the HUD is hidden and reset to Donut0 and "Donut", and
        // no beacon has been counted.
        conos[0].gameObject.SendMessage("OnTriggerEnter", Coche.GetComponent<Collider>());
        conos[1].gameObject.SendMessage("OnTriggerEnter", Coche.GetComponent<Collider>());
        Host.Frame();
        Assert.Equal("Donut2", hud.fondo_hud.texture.name);
        Ruedas("Asfalto", 0);
        Host.Run(0.1f);
        Assert.All(conos, c => Assert.False(c.GetBalizaConseguida()));
        Assert.False(hud.fondo_hud.gameObject.activeSelf);
        Assert.Equal("Donut0", hud.fondo_hud.texture.name);
        Assert.Equal("Donut", hud.hud_info_donut.text);
        Assert.Equal(0, GameLogic.variable_contador_balizas_gymcana);
    }

    [Fact]
    public void EveryBeaconCountedShowsTheFinalTimeAndOpensTheResults()
    {
        Cargar();
        // At 9.1 s the stopwatch has run about 2.1 s since the release near 7 s. Setting the count
        // to the total ends the run on the next frame, so the final time falls between 2 and 2.2.
        Host.Run(9.1f);
        GameLogic.variable_contador_balizas_gymcana = Logica.GetNumeroBalizasGymcana();
        Host.Frame();
        Assert.True(Logica.GetFinalCarrera());
        Assert.InRange(VariablesGlobales.tiempo_final_prueba, 2f, 2.2f);
        Assert.Equal("Final Gymkhana: " + VariablesGlobales.tiempo_final_prueba_texto, Texto("Mensaje"));
        Assert.Null(GameObject.Find("PuntuacionGymcana"));
        // The results scene loads about 5 s after the end: the race scene is still loaded at 4.9 s
        // and the results scene by 5.1 s. One more frame lets it fill in the time.
        Host.Run(4.9f);
        Assert.Equal(EscenaCarrera.Nombre, Application.loadedLevelName);
        Host.Run(0.2f);
        Assert.Equal(EscenaCarrera.Resultado, Application.loadedLevelName);
        Host.Frame();
        Assert.Equal(VariablesGlobales.tiempo_final_prueba_texto, Texto("ValorTiempoRealizado"));
    }

    [Fact]
    public void TheRunEndsOnlyWhenTheCountEqualsTheTotal()
    {
        Cargar();
        Host.Run(7.1f);
        // Being one short for 1 s does not end the run, and neither does being one over for 6 s.
        // That is longer than the roughly 5 s wait before results, and the race scene stays
        // loaded, so only an exact match ends the run.
        GameLogic.variable_contador_balizas_gymcana = Logica.GetNumeroBalizasGymcana() - 1;
        Host.Run(1);
        Assert.False(Logica.GetFinalCarrera());
        GameLogic.variable_contador_balizas_gymcana = Logica.GetNumeroBalizasGymcana() + 1;
        Host.Run(6);
        Assert.False(Logica.GetFinalCarrera());
        Assert.Equal(EscenaCarrera.Nombre, Application.loadedLevelName);
    }

    [Fact]
    public void DisqualificationStopsTheCameraAndGoesBackToTheMainMenu()
    {
        Cargar();
        Host.Run(7.1f);
        // FinalCarrera(true) is the disqualified ending, and its message is already set right
        // after StartCoroutine, before any frame. After 0.6 s the camera no longer follows the car
        // moved to (50, 0, 50). By 4.1 s after the call the main menu has loaded with nothing
        // logged.
        Logica.StartCoroutine(Logica.FinalCarrera(true));
        Assert.Equal(TextoJuego.descalificado, Texto("Mensaje"));
        Host.Run(0.6f);
        var camara = En<CamaraCarSmooth>("CamaraExterior");
        Vector3 antes = camara.transform.position;
        Coche.transform.position = new Vector3(50, 0, 50);
        Host.Frame();
        Assert.Equal(antes.x, camara.transform.position.x);
        Host.Run(3.5f);
        Assert.Equal("MENU_PRINCIPAL", Application.loadedLevelName);
        Assert.Empty(Host.Log);
    }

    [Fact]
    public void PauseMenuFreezesTheRaceAndContinueWritesTheSettingsToTheCar()
    {
        Cargar();
        Host.Run(7.1f);
        Tap("BotonMenuAjustes");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(En<Controles>("Interfaz").enabled);
        Assert.Null(GameObject.Find("Controles"));
        Assert.Contains("-   ADJUST CONTROL SENSITIVITY   +", Etiquetas());
        Host.MoveSlider(0, 1.4f);
        Host.MoveSlider(1, 5f);
        Host.Frame();
        Tap("BotonAyudaDireccion");
        Assert.Null(GameObject.Find("MarcaAyudaDireccion"));
        Tap("BotonSonidoMusica");
        Assert.Null(GameObject.Find("MusicaEscena"));
        Tap("BotonSonidoMusica");
        Assert.Contains("MusicaEscena", Host.Played);
        // Settings changed while paused are held back: sensitivity still reads 1 after its slider
        // moved to 1.4, and it only becomes 1.4 on Continuar.
        Assert.Equal(1f, Parametros.GetSensibilidadControles());
        Tap("BotonContinuar");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(En<Controles>("Interfaz").enabled);
        Assert.Equal(1.4f, Parametros.GetSensibilidadControles());
        Assert.Equal(1f, Parametros.GetInputFrenos());
        Assert.False(Parametros.GetAyudaDireccion());
    }

    [Fact]
    public void RestoreSetsTheAssistMarkFromTheRestoredValue()
    {
        ((GameObject)Resources.Load("Coches_Player/Coche_Rally_0", typeof(GameObject))).GetComponent<ParametrosCoche>().ayuda_direccion = false;
        // The prefab's steering assist was switched off just above, so the car loads without it.
        // Tapping the assist turns it on and shows the mark. Restaurar goes back to the loaded
        // value, hides the mark again and undoes the 0.7 sensitivity.
        Cargar();
        Host.Frame();
        Tap("BotonMenuAjustes");
        Tap("BotonAyudaDireccion");
        Assert.NotNull(GameObject.Find("MarcaAyudaDireccion"));
        Host.MoveSlider(0, 0.7f);
        Host.Frame();
        Tap("BotonRestaurar");
        Assert.Null(GameObject.Find("MarcaAyudaDireccion"));
        Tap("BotonContinuar");
        Assert.False(Parametros.GetAyudaDireccion());
        Assert.Equal(1f, Parametros.GetSensibilidadControles());
    }

    [Fact]
    public void LeavingThePausedRaceRestoresTimeAndSoundForTheNextScenes()
    {
        Cargar();
        Tap("BotonMenuAjustes");
        // Leaving the paused race for the main menu passes through the interstitial scene and sets
        // time scale, volume and the music flag back on, so the next scenes do not start frozen or
        // silent.
        Tap("BotonMainMenu");
        Assert.Equal("ESCENA_INTERMEDIA_INTERSTICIAL", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(VariablesGlobales.reproducir_musica);
    }
}
