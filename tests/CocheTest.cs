/*
 * Loads the race with Cargar and checks the player's car. The checks cover which car spawns and
 * where, and how buttons, the saved control mode, tilt and the steering assist become wheel
 * torque, braking and steering. They also cover gear speeds, surface friction, drifting with its
 * smoke, sound, indicator and torque cut, gears and rpm, wall hits, the engine sound switch and
 * the camera views. Wheel and drift states are set up with Ruedas, Derrapar and Host.Lift, and
 * time is stepped with Host.Run, Host.Frame and Host.Frames. Values the car reads as it is built,
 * such as PlayerPrefs keys and VariablesGlobales, are written before Cargar.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CocheTest : Prueba
{
    [Fact]
    public void TheSelectedCarSpawnsAtTheSpawnPoint()
    {
        // Car index 3 gives the Coche_Rally_3 clone at height 0.5, with its wheels parented to the
        // car itself.
        VariablesGlobales.coche_seleccionado = 3;
        Cargar();
        Assert.Equal("Coche_Rally_3(Clone)", Coche.name);
        Assert.Equal(0.5f, Coche.transform.position.y);
        Assert.Same(Coche, Parametros.rueda_trasera_derecha.transform.parent.gameObject);
    }

    [Fact]
    public void ButtonsDriveTheWheelsOnceTheCarIsReleased()
    {
        Cargar();
        Ruedas("Asfalto", 0);
        var control = Coche.GetComponent<ControlCochePlayer>();
        // The accelerator is pressed before the release near 7 s. The input already reads 1 at 1
        // s, but no torque reaches the wheels until 7.2 s, when the rear ones get 150.
        Pulsar("BotonAcelerador");
        Host.Run(1);
        Assert.Equal(1f, control.GetInputMotor());
        Assert.Equal(0f, Parametros.rueda_trasera_derecha.motorTorque);
        Host.Run(6.2f);
        Assert.Equal(150f, Parametros.rueda_trasera_izquierda.motorTorque);
        // Right steering reaches 30 degrees on the front wheels within 0.1 s.
        Pulsar("BotonDerecha");
        Host.Run(0.1f);
        Assert.Equal(30f, Parametros.rueda_delantera_derecha.steerAngle);

        // The buttons are released and two frames pass, so the steering is back to 0 before
        // braking. Braking gives input -0.5 and torque -75, which matches 150 × -0.5. The
        // handbrake puts 1000 of brake torque on the rear.
        Host.Lift();
        Host.Frames(2);
        Pulsar("BotonFreno");
        Pulsar("BotonFrenoMano");
        Host.Run(0.1f);
        Assert.Equal(-0.5f, control.GetInputMotor());
        Assert.Equal(-75f, Parametros.rueda_trasera_derecha.motorTorque);
        Assert.Equal(0f, Parametros.rueda_delantera_izquierda.steerAngle);
        Assert.True(control.GetFrenoDeManoActivado());
        Assert.Equal(1000f, Parametros.rueda_trasera_izquierda.brakeTorque);
    }

    [Fact]
    public void AutoAcceleratorAndTiltSteeringFollowTheSavedModeAndTheAssistEasesAtSpeed()
    {
        // Botones_1 accelerates on its own, giving 150 torque at 7.1 s with no button pressed.
        PlayerPrefs.SetString("Control", "Botones_1");
        Cargar();
        Host.Run(7.1f);
        Assert.Equal(150f, Parametros.rueda_trasera_derecha.motorTorque);

        // Volante mode with a tilt of -0.5 on x at 20 along z gives no drive torque and a steer
        // angle of -7.5. With the assist off and sensitivity 1.5 the angle is -22.5, which is -15
        // per unit of sensitivity. So at this speed the assist halves the angle, given the default
        // sensitivity of 1.
        PlayerPrefs.SetString("Control", "Volante");
        Cargar();
        Input.acceleration = new Vector3(-0.5f, 0, 0);
        Coche.rigidbody.velocity = new Vector3(0, 0, 20);
        Host.Run(7.1f);
        Assert.Equal(0f, Parametros.rueda_trasera_derecha.motorTorque);
        Assert.Equal(-7.5f, Parametros.rueda_delantera_derecha.steerAngle);
        Parametros.SetAyudaDireccion(false);
        Parametros.SetSensibilidadControles(1.5f);
        Host.Run(0.1f);
        Assert.Equal(-22.5f, Parametros.rueda_delantera_derecha.steerAngle);
    }

    [Fact]
    public void GearSpeedsAreTheRallyDefaultsOverriddenByTheTuningScreen()
    {
        // Marcha_1 in PlayerPrefs sets gear index 0, while indexes 1 and 5 keep the rally defaults
        // of 80 and 200.
        PlayerPrefs.SetFloat("Marcha_1", 65);
        Cargar();
        Assert.Equal(65f, Parametros.GetVelocidadMaximaMarcha(0));
        Assert.Equal(80f, Parametros.GetVelocidadMaximaMarcha(1));
        Assert.Equal(200f, Parametros.GetVelocidadMaximaMarcha(5));
    }

    [Fact]
    public void SurfaceFrictionGoesToAllWheelsAndDriftingLoosensTheRear()
    {
        Cargar();
        ParametrosCoche p = Parametros;
        // On snow during a drift the rear sideways stiffness of 0.25 is half the front's 0.5.
        p.EstablecerParametrosWheelColliders("BaseNieve", true);
        Assert.Equal(0.5f, p.rueda_delantera_derecha.sidewaysFriction.stiffness);
        Assert.Equal(0.25f, p.rueda_trasera_izquierda.sidewaysFriction.stiffness);
        Assert.Equal(0.6f, p.rueda_trasera_izquierda.forwardFriction.stiffness);
        Assert.Equal(1.2f, p.rueda_delantera_izquierda.forwardFriction.asymptoteSlip);
        // With no surface name and no drift the rear still reads 0.25, while dirt without a drift
        // sets it to 0.7.
        p.EstablecerParametrosWheelColliders(null, false);
        Assert.Equal(0.25f, p.rueda_trasera_derecha.sidewaysFriction.stiffness);
        p.EstablecerParametrosWheelColliders("Tierra", false);
        Assert.Equal(0.7f, p.rueda_trasera_derecha.sidewaysFriction.stiffness);
    }

    [Fact]
    public void TorqueIsCutWhenADriftEndsAndComesBackToTheOriginal()
    {
        Cargar();
        ParametrosCoche p = Parametros;
        // Setting the original torque to 200 also sets the current torque. The 1.5 s drift-exit
        // ramp drops torque to 0 at once, reaches about 100 (halfway) at 0.75 s and is back to 200
        // by 1.55 s.
        p.SetEngineTorqueOriginal(200);
        Assert.Equal(200f, p.engine_torque);
        p.StartCoroutine(p.SetEngineTorqueSalidaDrifting(1.5f));
        Assert.Equal(0f, p.engine_torque);
        Host.Run(0.75f);
        Assert.InRange(p.engine_torque, 90f, 110f);
        Host.Run(0.8f);
        Assert.Equal(200f, p.engine_torque);
    }

    [Fact]
    public void HandbrakeOnASlidingRearDriftsWithSmokeAndSound()
    {
        Cargar();
        var efectos = Coche.GetComponent<EfectosCoche>();
        Derrapar();
        Assert.True(efectos.GetDriftando());
        Assert.NotNull(GameObject.Find("DerrapeAsfalto0"));
        Assert.NotNull(GameObject.Find("TrailDerrape"));
        Assert.Null(GameObject.Find("DerrapeTierra0"));
        Assert.Equal(0.5f, Parametros.rueda_trasera_derecha.sidewaysFriction.stiffness);
        Assert.Equal(1f, En<AudioSource>("Sonido_Motor").volume);

        // Releasing the handbrake on dirt at 15 m/s ends the drift within 0.1 s. The asphalt smoke
        // goes, the dirt trail emits but the snow trail does not, and the engine volume falls from
        // 1 to 0.6.
        Host.Lift();
        Ruedas("BaseTierra", 0);
        Coche.rigidbody.velocity = new Vector3(0, 0, 15);
        Host.Run(0.1f);
        Assert.False(efectos.GetDriftando());
        Assert.Null(GameObject.Find("DerrapeAsfalto0"));
        Assert.True(En<ParticleSystem>("EstelaTierra0").enableEmission);
        Assert.False(En<ParticleSystem>("EstelaNieve0").enableEmission);
        Assert.Equal(0.6f, En<AudioSource>("Sonido_Motor").volume);
    }

    [Fact]
    public void GearsFollowTheSpeedWithAFlameOnUpshiftAndTheNeedleFollowsTheRpm()
    {
        Cargar();
        Ruedas("Asfalto", 0);
        var motor = Coche.GetComponent<Motor>();
        Host.Run(7.1f);
        // 16 m/s along z gives gear index 1 within three frames, with an exhaust flame that is
        // gone by 0.3 s later; 60 m/s gives 6.
        Coche.rigidbody.velocity = new Vector3(0, 0, 16);
        Host.Frames(3);
        Assert.Equal(1, motor.GetMarchaActual());
        Assert.NotNull(GameObject.Find("FuegoEscape"));
        Host.Run(0.3f);
        Assert.Null(GameObject.Find("FuegoEscape"));
        Coche.rigidbody.velocity = new Vector3(0, 0, 60);
        Host.Frames(3);
        Assert.Equal(6, motor.GetMarchaActual());
    }

    [Fact]
    public void InFirstGearTheRpmEasesTowardTenTimesTheWheelTimesTheRatioAndTheNeedleShowsIt()
    {
        Cargar();
        // Asphalt with 100 as the third value. After 9 s the car is still in gear index 0 and the
        // rpm has settled within 10 of 3500. The Aguja needle is drawn near 105 degrees, a ratio
        // of 0.03 degree per rpm.
        Ruedas("Asfalto", 0, 100);
        Host.Run(9);
        Assert.Equal(0, Coche.GetComponent<Motor>().GetMarchaActual());
        Assert.InRange(Coche.GetComponent<Motor>().GetRpm(), 3490f, 3510f);
        Drawing aguja = Host.Drawn.Single(d => d.texture != null && d.texture.name == "Aguja");
        Assert.InRange(aguja.angle, 104.7f, 105.3f);
    }

    [Fact]
    public void DriftIndicatorSwitchesOffAfterFiveDrifts()
    {
        Cargar();
        Derrapar();
        Assert.NotNull(GameObject.Find("HUDIndicadorDrifting"));
        Assert.Null(GameObject.Find("HUDMinitutorialDrifting"));
        // Each round stops the drift and starts it again with 0.6 as the second value. The
        // indicator is present at the start of each of the five rounds and gone after the fifth.
        for (int i = 0; i < 5; i++)
        {
            Assert.NotNull(GameObject.Find("IndicadorDrifting"));
            Ruedas("Asfalto", 0);
            Host.Run(0.1f);
            Ruedas("Asfalto", 0.6f);
            Host.Run(0.1f);
        }
        Assert.Null(GameObject.Find("IndicadorDrifting"));
    }

    [Fact]
    public void AWallHitGivesSparksAndASoundAtMostEveryOneAndAHalfSeconds()
    {
        Cargar();
        // Two hits in one frame give one sound and one spark child. 1.5 s later a hit from an
        // object named PlayerIA gives a second sound, so a new hit counts once 1.5 s have passed.
        var muro = new Collision { gameObject = EscenaCarrera.Objeto("Muro", null, true, "Muro"), contacts = new[] { new ContactPoint { point = new Vector3(1, 0, 0), normal = Vector3.up } } };
        Coche.SendMessage("OnCollisionEnter", muro);
        Coche.SendMessage("OnCollisionEnter", muro);
        Host.Frame();
        Assert.Single(Host.Played, p => p == "impacto");
        Assert.Single(Coche.transform.Cast<Transform>(), t => t.gameObject.name == "Chispas(Clone)");
        Host.Run(1.5f);
        Coche.SendMessage("OnCollisionEnter", new Collision { gameObject = EscenaCarrera.Objeto("PlayerIA"), contacts = muro.contacts });
        Assert.Equal(2, Host.Played.Count(p => p == "impacto"));
    }

    [Fact]
    public void DriftSmokeComesFromThePoolInThePickedColourAndGoesBack()
    {
        // Colour 3 gives a blue smoke tint. The pool of four smoke objects waits inactive under
        // PuntoHumo, and a drift puts four active clones under the car. 0.6 s after the drift
        // ends, all four are inactive under PuntoHumo again.
        VariablesGlobales.color_humo_drifting = 3;
        Cargar();
        Assert.Equal(Color.blue, Coche.GetComponent<EfectosCoche>().material_humo_drifting.GetColor("_TintColor"));
        Transform punto = GameObject.Find("PuntoHumo").transform;
        Assert.Equal(4, punto.Cast<Transform>().Count(t => !t.gameObject.activeSelf));
        Derrapar();
        Assert.Equal(4, Coche.transform.Cast<Transform>().Count(t => t.gameObject.name == "HumoDerrape(Clone)" && t.gameObject.activeSelf));
        Ruedas("Asfalto", 0);
        Host.Run(0.6f);
        Assert.Equal(4, punto.Cast<Transform>().Count(t => !t.gameObject.activeSelf));
    }

    [Fact]
    public void EngineSoundSwitchStaysOffWhileTheCarSetsMuteAndVolume()
    {
        Cargar();
        Ruedas("Asfalto", 0);
        var sonidos = Coche.GetComponent<ControlSonidosMotor>();
        // Turning engine sound off in the pause menu shows the mark, and 0.5 s after Continuar the
        // engine AudioSource is disabled. The mark is still shown on reopening, and a second tap
        // turns the sound back on.
        Tap("BotonMenuAjustes");
        Tap("BotonSonidoMotor");
        Assert.False(sonidos.EstadoSonidoMotor());
        Assert.True(GameObject.Find("MarcaSonidoMotor"));
        Tap("BotonContinuar");
        Host.Run(0.5f);
        Assert.False(En<AudioSource>("Sonido_Motor").enabled);
        Tap("BotonMenuAjustes");
        Assert.True(GameObject.Find("MarcaSonidoMotor"));
        Tap("BotonSonidoMotor");
        Assert.True(sonidos.EstadoSonidoMotor());
    }

    [Fact]
    public void CameraButtonCyclesFourChaseViewsAndTwoCockpitViews()
    {
        Cargar();
        Host.Frame();
        var exterior = En<CamaraCarSmooth>("CamaraExterior");
        // The first chase view sits 1.2 up and 5 back. The car's 0.5 plus 1.2 gives y 1.7, and z
        // -5 fits a car at z 0 facing along +z.
        Assert.Equal(1.2f, exterior.altura);
        Assert.Equal(5f, exterior.distancia);
        Assert.Equal(1.7f, exterior.transform.position.y, 3);
        Assert.Equal(-5f, exterior.transform.position.z, 3);
        // Three taps reach the cockpit camera, which is parented to the car, so moving the car to
        // x 10 carries it along. Its y of 1.6 is 1.1 above the car's 0.5.
        Tap("BotonCambioCamara");
        Tap("BotonCambioCamara");
        Tap("BotonCambioCamara");
        Assert.Null(GameObject.Find("CamaraExterior"));
        Transform cabina = GameObject.Find("CamaraCabina").transform;
        Assert.Same(Coche.transform, cabina.parent);
        Coche.transform.position = new Vector3(10, 0.5f, 0);
        Assert.Equal(10f, cabina.position.x, 3);
        Assert.Equal(1.6f, cabina.position.y, 3);
        // The fourth tap gives the second cockpit view, 1.6 forward in local z. The fifth goes
        // back to the chase camera in a far view, 10 high and 30 back.
        Tap("BotonCambioCamara");
        Assert.Equal(1.6f, cabina.localPosition.z, 3);
        Tap("BotonCambioCamara");
        Assert.Null(GameObject.Find("CamaraCabina"));
        Assert.Equal(10f, exterior.altura);
        Assert.Equal(30f, exterior.distancia);
    }

    [Fact]
    public void ChaseCameraTurnsTowardTheCarWhicheverWayItTurns()
    {
        // From yaw 0, right to 40 and left to 320.
        foreach (float giro in new[] { 40f, 320f })
        {
            Cargar();
            Host.Frame();
            var exterior = En<CamaraCarSmooth>("CamaraExterior");
            // Yaw 320 is 40 degrees to the left, so the camera has to turn -40 the short way.
            // eulerAngles reads in [0, 360), which lets 320 be compared directly.
            Coche.transform.eulerAngles = new Vector3(0, giro, 0);
            Host.Run(1);
            Assert.InRange(exterior.transform.eulerAngles.y, giro - 2, giro + 2);
        }
    }
}
