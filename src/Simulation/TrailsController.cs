/*
 * Base for the components that own a boat's list of water trails; subclasses decide how the trails
 * react to speed. On Awake it trims the list to the user's trail quality setting, disables the
 * trails it removes, and enables the ones that remain. setTrailsStatus later toggles emission on
 * that trimmed list only.
 */
using System.Collections.Generic;
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

namespace Simulation
{
    public abstract class TrailsController : MonoBehaviour
    {
        public List<Trail> waterTrails;

        public abstract void setTrailsBehaviour(Velocity currentVelocity);

        void Awake()
        {
            setTrailsQuality(GameManager.Instance.UserSettings.Quality.TrailsQuality);
        }

        public void setTrailsStatus(bool status)
        {
            foreach (Trail trail in waterTrails)
            {
                trail.Emit = status;
            }
        }

        private void setEnabled(bool value)
        {
            foreach (Trail trail in waterTrails)
            {
                trail.enabled = value;
            }
        }

        private void setTrailsQuality(TrailsQuality quality)
        {
            switch (quality)
            {
                case TrailsQuality.Low:
                    Trail itemToBump = null;
                    foreach (Trail trail in waterTrails)
                    {
                        if (trail.gameObject.name.Equals("WaterTrailBack"))
                        { itemToBump = trail; }
                        else
                        { trail.enabled = false;  }
                    }

                    // Low keeps only the trail named WaterTrailBack, so the list ends with one
                    // entry, which is null if no trail has that name.
                    waterTrails.RemoveRange(0, waterTrails.Count);
                    waterTrails.Add(itemToBump);
                    break;
                case TrailsQuality.Medium:
                    foreach (Trail trail in waterTrails)
                    {
                        if (trail.gameObject.name.Equals("WaterTrailFrontInner"))
                        {
                            trail.enabled = false;
                            waterTrails.Remove(trail);
                            // Leaving the loop right after Remove avoids continuing a foreach over
                            // a list that has just changed, which would throw.
                            break;
                        }
                    }
                    break;
                case TrailsQuality.High:
                    break;

                default:
                    break;
            }

            // Runs after trimming, so trails disabled for Low or Medium stay disabled.
            setEnabled(true);
        }
    }
}
