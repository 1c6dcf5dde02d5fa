/*
 * Exposes a static Range that passes its float bounds straight to UnityEngine.Random.Range and
 * returns the result.
 */
using UnityEngine;

public class CRandom : MonoBehaviour
{
	#region VARIABLES
	#endregion
	
	#region CONSTRUCTORES
	#endregion
	
	#region PROPIEDADES
    public static float Range(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }
	#endregion
	
	#region METODOS
	#endregion
}
