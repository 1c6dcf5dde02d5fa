using UnityEngine;

public class VistaDePlano : MonoBehaviour {
	public Vector2 planeSize = new Vector2(1920f, 1920f);
	public Vector2 planePosition = new Vector2(-640f, -480f);
	public float limiteInferior;
	public float limiteSuperior;

	public Rect posicionBotonAumentar;
	public Rect posicionBotonReducir;

	public float minimoReducir = 960f;
	public float maximoAumentar = 3840f;

	public float orthoZoomSpeed = 20f; //Velocidad de zoom.

	private float posTouchX = 0f;
	private float posTouchY = 0f;
	private float tiempoTouch = 0f;
	void Update(){
		// Establecemos las limitaciones a la posición del plano.
		planePosition = ControlVentana(planePosition);
		float x = planePosition.x;
		float y = planePosition.y;
		bool w = false;
		if(x > 0){
			x = 0;
			w = true;
		}
		if(y > limiteSuperior){
			y = limiteSuperior;
			w = true;
		}

		if(x < -(planeSize.x - 640f)){
			x = -(planeSize.x - 640f);
			w = true;
		}
		if(y < -(planeSize.y - (960f - limiteInferior))){
			y = -(planeSize.y - (960f - limiteInferior));
			w = true;
		}

		if(w){
			planePosition = new Vector2(x, y);
		}

		//Si existen dos tochs en la pantalla se comprueba los limites del tamaño del plano y se le aplica el zoom
		if(Input.touchCount == 2){   
			// Guardamos los toques
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			
			//Calculamos la posición anterior de cada uno de los toques
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			//Obtenemos la magnitud del vector con la diferencia anterior entre toques
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			//Obtenemos la magnitud del vector con la diferencia actual entre toques.
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			//Introducimos la diferencia que hay entre las dos diferencias.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			//Establecemos el tamaño de cada eje;
			this.planeSize = new Vector2(planeSize.x -= deltaMagnitudeDiff * orthoZoomSpeed, planeSize.y -= deltaMagnitudeDiff * orthoZoomSpeed); 

			//Controlamos los limites del tamaño del plano
			if(planeSize.x > maximoAumentar){
				planeSize = new Vector2(maximoAumentar, maximoAumentar);
			}

			if(planeSize.x < minimoReducir){
				planeSize = new Vector2(minimoReducir, minimoReducir);
			}
		}
	}

	//Muestra el plano en la posición y tamaño establecidas anteriormente
	public void PlanoShow(Texture2D planoImage){
		GUI.DrawTexture(new Rect(planePosition.x, planePosition.y, planeSize.x, planeSize.y), planoImage);
	}

	//Mover el plano haciendo click y arrastrando
	public Vector2 ControlVentana(Vector2 scrollPosition) {
		if(Input.touchCount < 2){
			foreach(Touch touch in Input.touches) {
				if(touch.phase == TouchPhase.Began) {
					posTouchX = Input.mousePosition.x;
					posTouchY = Input.mousePosition.y;
				}
				
				if(touch.phase == TouchPhase.Moved) {
					scrollPosition.x -= Input.mousePosition.x != posTouchX? posTouchX - Input.mousePosition.x: 0f;
					posTouchX = Input.mousePosition.x;
					scrollPosition.y += Input.mousePosition.y != posTouchY? posTouchY - Input.mousePosition.y: 0f;
					posTouchY = Input.mousePosition.y;
				}
			}
		}
		return scrollPosition;
	}
}
