/*
 * Draws a chain of lightning bolts through the points array, linking each point to the one before
 * it. It shows all the points and hides them again, together with itself, once the bolt duration
 * has passed.
 */
using UnityEngine;
using System.Collections.Generic;
using DigitalRuby.ThunderAndLightning;

public class LightningsScript : MonoBehaviour {
    public GameObject[] points;

    public DigitalRuby.ThunderAndLightning.LightningBoltPathScriptBase boldScript;

    public void play() {
        gameObject.SetActive(true);

        List<DigitalRuby.ThunderAndLightning.LightningBoltParameters> list = new List<DigitalRuby.ThunderAndLightning.LightningBoltParameters>();
        for (int i = 0; i < points.Length; i++) {
            GameObject current = points[i];
            // For index 0, previous stays equal to current, so the first bolt starts and ends at
            // the same position.
            GameObject previous = points[i];
            if (i > 0) {
                previous = points[i - 1];
            }

            DigitalRuby.ThunderAndLightning.LightningBoltParameters boltParameters = new DigitalRuby.ThunderAndLightning.LightningBoltParameters();
            boltParameters.Start = previous.transform.position;
            boltParameters.End = current.transform.position;

            points[i].SetActive(true);
            list.Add(boltParameters);
        }

        boldScript.ManualMode = true;
        // Bolt lifetime is the player's dig time at its current row minus 0.1 s; for example, a
        // 0.5 s dig gives 0.4 s, and stop is then scheduled 400 ms later.
        boldScript.AutomaticModeSeconds = PlayerController.get().getCountedDigTime(InGameController.getPlayer().getPlayerFieldY(), false) - 0.1f;
        boldScript.Camera = Camera.main;
        boldScript.CreateLightningBolts(list);

        TORVOROSyncThread.onPostStart((int)(boldScript.AutomaticModeSeconds * 1000), delegate () {
            if (this == null) {
                return;
            }
            stop();
        });
    }

    private void stop() {
        for (int i = 0; i < points.Length; i++) {
            points[i].SetActive(false);
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// id must be a valid index into points.
    /// </summary>
    public void addPoints(int id, Field field) {
        points[id].transform.position = field.transform.position;
    }
}
