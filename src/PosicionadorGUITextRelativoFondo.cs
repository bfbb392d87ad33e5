/*
 * Once at start, vertically centres this GUIText's pixel offset on the background GUITexture's
 * pixel inset.
 */
using UnityEngine;

public class PosicionadorGUITextRelativoFondo : MonoBehaviour {

	public GUITexture fondo_guitexture;
	
	void Start () {
		Vector2 posicion_texto = guiText.pixelOffset;
		posicion_texto.y = fondo_guitexture.pixelInset.y + fondo_guitexture.pixelInset.height / 2;
		
		guiText.pixelOffset = posicion_texto;
	
	}
	
}
