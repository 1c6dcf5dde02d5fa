/*
 * A persistent singleton that scales GUI drawing from a 640x960 layout to the real screen, starts
 * the interface and the language, and provides touch scrolling. Awake keeps the first instance
 * across scene loads and destroys any later copy. Start builds the scale matrix, then calls
 * IniciarInterfaz before IniciarAplicacion. Views call ControlVentana on each frame with their
 * scroll position. The drag and fling fields are shared across those calls, so
 * ReiniciarControlVentana must realign them whenever a view jumps its scroll.
 */
using UnityEngine;
using System.Collections;

public class ControlGeneral : MonoBehaviour
{
		public static Vector3 escalaGeneral;

		static public float originalWidth = 640;  // your native width
		static public float originalHeight = 960;  // your native height
		public static Matrix4x4 matrix;

		public static ControlGeneral instance;
		public MainInterface mainInterface;
		public ControlDB controlDB;

		private bool instanceOriginal = false;

		private float posTouchX = 0;
		private float posTouchY = 0;
		private float tiempoTouch = 0;

		private float initPosTouchY;
		private float objetivoLanzarY;
		private float initTimeInput;
		/// <summary>
		/// This is set when the object is created. For example, on a 960-pixel-high screen it is
		/// about 274 pixels, which is the least vertical swipe that counts as a fling.
		/// </summary>
		private float diferenciaMinimaLanzar = Screen.height / 3.5f;
		private float maxTimeLanzar = 0.5f;

		void Awake ()
		{
				Screen.sleepTimeout = SleepTimeout.NeverSleep;

				// instanceOriginal starts false on every new object, so in practice this test
				// rests on instance being null.
				if (instance == null && !instanceOriginal) {
						instance = this.gameObject.GetComponent<ControlGeneral> ();
						instanceOriginal = true;
						DontDestroyOnLoad (this.gameObject);
						Herramientas.LateAwake ();

				} else
						Destroy (this.gameObject);
		}

		// Use this for initialization
		void Start ()
		{				
				// For example, a 1280x1920 screen gives a scale of (2, 2, 1). The matrix then maps
				// 640x960 layout coordinates onto real pixels.
				escalaGeneral.x = Screen.width / originalWidth;
				escalaGeneral.y = Screen.height / originalHeight;
				escalaGeneral.z = 1;
				matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, escalaGeneral);

				mainInterface.IniciarInterfaz ();
				IniciarAplicacion ();
		}

		public void IniciarAplicacion ()
		{				
				mainInterface.loginMenu.ActivarMenu ();

				// A saved language code is applied only when it differs from the current one. With
				// nothing saved, the language falls back to "es".
				if (PlayerPrefs.GetString ("LenguageEscogido") != string.Empty) {
					if (I2.Loc.LocalizationManager.CurrentLanguageCode != PlayerPrefs.GetString ("LenguageEscogido")) {
						I2.Loc.LocalizationManager.CurrentLanguageCode = PlayerPrefs.GetString ("LenguageEscogido");
					}
					mainInterface.loginMenu.ActivarMenu ();
				} else {
						I2.Loc.LocalizationManager.CurrentLanguageCode = "es";
				}
		}

		/// <summary>
		/// This coroutine waits on real time rather than scaled game time, so it still finishes
		/// when Time.timeScale is 0.
		/// </summary>
		public IEnumerator WaitForRealSeconds (float time)
		{
				float start = Time.realtimeSinceStartup;
				while (Time.realtimeSinceStartup < start + time) {
						yield return null;
				}
		}
		public Vector2 ControlVentana (Vector2 scrollPosition)
		{
			foreach(Touch td in Input.touches){
				if (td.phase == TouchPhase.Began) {
						objetivoLanzarY = scrollPosition.y;
						posTouchY = initPosTouchY = td.position.y;
						initTimeInput = Time.time;
				}
					
				if(td.phase == TouchPhase.Moved){
					// Dragging moves the scroll by 0.75 of the finger's movement, and the target
					// moves with it so MoveTowards does not pull back. Screen y grows upward, so a
					// finger moving 40 pixels up adds 30 to scrollPosition.y.
					objetivoLanzarY = scrollPosition.y -= td.position.y != posTouchY? (posTouchY - td.position.y)*0.75f : 0;
					posTouchY = td.position.y;
				}

				if (td.phase == TouchPhase.Ended || td.phase == TouchPhase.Canceled) {
						
						// A release within 0.5 s that has travelled past the threshold pushes the
						// target by the swipe distance once more. For example, start 800, end 400,
						// threshold 274: 400 < 526, so the target drops by 400.
						if(Time.time - initTimeInput < maxTimeLanzar){
							if(initPosTouchY - diferenciaMinimaLanzar > td.position.y){
								objetivoLanzarY = scrollPosition.y - (initPosTouchY - td.position.y);
							}
							else if(initPosTouchY + diferenciaMinimaLanzar < td.position.y){
								objetivoLanzarY = scrollPosition.y + (td.position.y - initPosTouchY);
							}
						}
				}
			}
			
			// The position moves at most 2 units per call toward the target, so a fling plays out
			// over several frames. It keeps easing even with no touches.
			scrollPosition.y = Mathf.MoveTowards(scrollPosition.y, objetivoLanzarY, 2);

				return scrollPosition;
		}

		/// <summary>
		/// This resets the target to the new scroll position and takes the mouse position as the
		/// touch origin. Without it, MoveTowards would drag the view back to the old target.
		/// </summary>
		public void ReiniciarControlVentana(Vector2 scrollPosition){
			objetivoLanzarY = scrollPosition.y;
			posTouchY = initPosTouchY = Input.mousePosition.y;
			initTimeInput = Time.time;
		}
}
