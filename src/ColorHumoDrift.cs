using UnityEngine;

/// <summary>
/// Smoke colour picker: the chosen grid index is copied to VariablesGlobales.color_humo_drifting
/// every frame.
/// </summary>
[System.Serializable]
public class ColorHumoDrift : MonoBehaviour
{
		public GUISkin mi_skin;
		private int color_seleccionado;
		public Texture2D[] array_colores;

		// Use this for initialization
		void Start ()
		{
				EstablecerParametrosOnGUI ();
				// Index 2 is the default, which assumes array_colores holds at least three
				// textures.
				color_seleccionado = 2;
		}
	
		// Update is called once per frame
		void Update ()
		{
				VariablesGlobales.color_humo_drifting = color_seleccionado;
		}
		
		void OnGUI ()
		{
				GUI.skin = mi_skin;
		
				//Definicion del modo Área GUILayout. Todos los botones y sliders quedan afectados por dicha área. 
				GUILayout.BeginArea (new Rect (Screen.width * 0.05f, Screen.height * 0.25f, Screen.width * 0.9f, Screen.height * 0.6f));
				GUILayout.BeginHorizontal ();
				GUILayout.Label ("Smoke color");
				GUILayout.EndHorizontal ();
				GUILayout.BeginHorizontal ();
				// Seven columns per row; the returned index always lies within array_colores.
				color_seleccionado = GUILayout.SelectionGrid (color_seleccionado, array_colores, 7);
				GUILayout.EndHorizontal ();
				GUILayout.EndArea (); 
		}

	
		/// <summary>
		/// Button size is 4% of screen width, so on a 1000 px screen each colour swatch is 40x40.
		/// </summary>
		public void EstablecerParametrosOnGUI ()
		{
				mi_skin.button.fixedHeight = Screen.width * 0.04f;
				mi_skin.button.fixedWidth = Screen.width * 0.04f;
				mi_skin.label.fontSize = (int)(Screen.width * 0.02f);
				mi_skin.label.fixedWidth = Screen.width * 0.5f;
				mi_skin.label.alignment = TextAnchor.MiddleLeft;
		
		}
}
