// Stand-in for the Thunder and Lightning asset (LightningBoltPathScriptBase with the members of its bases
// LightningBoltPrefabScriptBase and LightningBoltScript, and LightningBoltParameters): nothing is drawn;
// it keeps the settings the game sets.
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

        /// <summary>Seconds of automatic bolts along the path.</summary>
        public float AutomaticModeSeconds;

        /// <summary>Draws one bolt per Start/End pair; here nothing is drawn.</summary>
        public void CreateLightningBolts(ICollection<LightningBoltParameters> parameters)
        {
        }
    }
}
