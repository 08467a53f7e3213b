// Stand-in for the Thunder and Lightning asset (LightningBoltPathScriptBase with the members of its bases
// LightningBoltPrefabScriptBase and LightningBoltScript, and LightningBoltParameters): nothing is drawn;
// the automatic mode counts down as the asset's does.
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.ThunderAndLightning
{
    public class LightningBoltParameters
    {
        public Vector3 Start;
        public Vector3 End;
    }

    public class LightningBoltPathScriptBase : MonoBehaviour
    {
        /// <summary>The camera the bolts are drawn for.</summary>
        public Camera Camera;

        /// <summary>True: bolts are made only by CreateLightningBolts.</summary>
        public bool ManualMode;

        /// <summary>Seconds left of automatic bolts along the path; while above 0 the manual mode is off.</summary>
        public float AutomaticModeSeconds;

        /// <summary>Draws one bolt per Start/End pair; here nothing is drawn.</summary>
        public void CreateLightningBolts(ICollection<LightningBoltParameters> parameters)
        {
        }

        void Update()
        {
            if (AutomaticModeSeconds > 0f)
            {
                AutomaticModeSeconds = Mathf.Max(0f, AutomaticModeSeconds - Time.deltaTime);
                ManualMode = AutomaticModeSeconds == 0f;
            }
        }
    }
}
