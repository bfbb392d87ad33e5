/*
 * Results screen for a timed gymkhana run. It compares the final time with the time limit in
 * VariablesGlobales, awards zero to three stars and matching experience, and adds that experience
 * to the running total stored under "EXP". Start must keep its order: the award is decided first,
 * the total is updated from it, and AjustarGUI shows both values last, with both times formatted
 * by the CronometroCarrera script. Each star tier also increments its own PlayerPrefs counter.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class EscenaResultadoPruebaGymcana : MonoBehaviour
{
	public GUIText guitext_texto_experiencia_conseguida;

	public GUIText guitext_texto_experiencia_total;

	public GUIText guitext_texto_tiempo_realizado;

	public GUIText guitext_texto_tiempo_limite;

	public GUIText guitext_valor_experiencia_conseguida;

	public GUIText guitext_valor_experiencia_total;

	public GUIText guitext_valor_tiempo_realizado;

	public GUIText guitext_valor_tiempo_limite;

	public GUITexture guitexture_estrella_1;

	public GUITexture guitexture_estrella_2;

	public GUITexture guitexture_estrella_3;

	public Texture2D textura_estrella;

	public Texture2D textura_hueco_estrella;

	private int experiencia_total;

	private int experiencia_conseguida;

	private AudioSource efecto_sonido_boton;

	private bool cargando_escena;

	private Vector2 input_position;

	public CronometroCarrera script_cronometro;

	public virtual void Awake()
	{
		efecto_sonido_boton = (AudioSource)GetComponent(typeof(AudioSource));
	}

	public virtual void Start()
	{
		EstablecerExperienciaConseguida();
		EstablecerExperienciaTotal();
		AjustarGUI();
	}

	public virtual void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
			{
				input_position = Input.GetTouch(i).position;
			}
		}
	}

	public virtual void EstablecerExperienciaConseguida()
	{
		// Tiers are checked from best to worst, so each bound covers what the earlier ones missed.
		// With a 60 s limit, 60 s or less gives 3 stars and 1000, up to 75 s gives 2 and 200, up
		// to 90 s gives 1 and 50, and anything slower gives 0.
		if (VariablesGlobales.tiempo_final_prueba <= VariablesGlobales.tiempo_limite_prueba)
		{
			EstablecerEstrellas(3);
			experiencia_conseguida = 1000;
			// GetInt without a default returns 0 for a missing key, so the first three-star run
			// stores 1.
			PlayerPrefs.SetInt("CarrerasTresEstrellas", PlayerPrefs.GetInt("CarrerasTresEstrellas") + 1);
		}
		else if (VariablesGlobales.tiempo_final_prueba <= VariablesGlobales.tiempo_limite_prueba + 15f)
		{
			EstablecerEstrellas(2);
			experiencia_conseguida = 200;
			PlayerPrefs.SetInt("CarrerasDosEstrellas", PlayerPrefs.GetInt("CarrerasDosEstrellas") + 1);
		}
		else if (VariablesGlobales.tiempo_final_prueba <= VariablesGlobales.tiempo_limite_prueba + 30f)
		{
			EstablecerEstrellas(1);
			experiencia_conseguida = 50;
			PlayerPrefs.SetInt("CarrerasUnaEstrellas", PlayerPrefs.GetInt("CarrerasUnaEstrellas") + 1);
		}
		else
		{
			EstablecerEstrellas(0);
			experiencia_conseguida = 0;
			PlayerPrefs.SetInt("CarrerasCeroEstrellas", PlayerPrefs.GetInt("CarrerasCeroEstrellas") + 1);
		}
	}

	/// <summary>
	/// Fills the first n stars and shows the rest as empty slots; an n outside 0 to 3 changes
	/// nothing.
	/// </summary>
	public virtual void EstablecerEstrellas(int n)
	{
		if (n == 0)
		{
			guitexture_estrella_1.texture = textura_hueco_estrella;
			guitexture_estrella_2.texture = textura_hueco_estrella;
			guitexture_estrella_3.texture = textura_hueco_estrella;
		}
		else if (n == 1)
		{
			guitexture_estrella_1.texture = textura_estrella;
			guitexture_estrella_2.texture = textura_hueco_estrella;
			guitexture_estrella_3.texture = textura_hueco_estrella;
		}
		else if (n == 2)
		{
			guitexture_estrella_1.texture = textura_estrella;
			guitexture_estrella_2.texture = textura_estrella;
			guitexture_estrella_3.texture = textura_hueco_estrella;
		}
		else if (n == 3)
		{
			guitexture_estrella_1.texture = textura_estrella;
			guitexture_estrella_2.texture = textura_estrella;
			guitexture_estrella_3.texture = textura_estrella;
		}
	}

	public virtual void EstablecerExperienciaTotal()
	{
		// Adds this run's award to the stored total, then reads it back so the displayed total
		// matches what was stored. Each time the scene loads, the award is added once.
		PlayerPrefs.SetInt("EXP", PlayerPrefs.GetInt("EXP", 0) + experiencia_conseguida);
		experiencia_total = PlayerPrefs.GetInt("EXP", 0);
	}

	public virtual void AjustarGUI()
	{
		guitext_texto_experiencia_conseguida.text = RuntimeServices.op_Addition(TextoJuego.experiencia_ganada, ": ");
		guitext_texto_experiencia_total.text = RuntimeServices.op_Addition(TextoJuego.experiencia_total, ": ");
		guitext_valor_experiencia_conseguida.text = experiencia_conseguida.ToString();
		guitext_valor_experiencia_total.text = experiencia_total.ToString();
		guitext_texto_tiempo_realizado.text = RuntimeServices.op_Addition(TextoJuego.tiempo, ": ");
		guitext_texto_tiempo_limite.text = RuntimeServices.op_Addition(TextoJuego.tiempo_limite, ": ");
		// Both times are formatted by the CronometroCarrera in script_cronometro, which must be
		// assigned in the scene.
		guitext_valor_tiempo_realizado.text = script_cronometro.ConvertirFloatATiempoExacto(VariablesGlobales.tiempo_final_prueba);
		guitext_valor_tiempo_limite.text = script_cronometro.ConvertirFloatATiempoExacto(VariablesGlobales.tiempo_limite_prueba);
	}

	public virtual IEnumerator CargarEscena(string escena)
	{
		if (!cargando_escena)
		{
			cargando_escena = true;
			efecto_sonido_boton.PlayOneShot(efecto_sonido_boton.clip);
			yield return new WaitForSeconds(efecto_sonido_boton.clip.length);
			Application.LoadLevel(escena);
		}
	}
}
