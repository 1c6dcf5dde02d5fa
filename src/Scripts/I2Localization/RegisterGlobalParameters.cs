/*
 * Registers the component as a localization parameter provider while it is enabled, and
 * relocalizes everything when it is first added. The base GetParameterValue returns null, and
 * subclasses can override it to supply values.
 */
using UnityEngine;

namespace I2.Loc
{
    public class RegisterGlobalParameters : MonoBehaviour, ILocalizationParamsManager
    {
        public virtual void OnEnable ()
        {
            if (!LocalizationManager.ParamManagers.Contains(this))
            {
                LocalizationManager.ParamManagers.Add(this);
                LocalizationManager.LocalizeAll(true);
            }
        }

        public virtual void OnDisable()
        {
            LocalizationManager.ParamManagers.Remove(this);
        }

        public virtual string GetParameterValue( string ParamName)
        {
            return null;
        }
		
    }
}
