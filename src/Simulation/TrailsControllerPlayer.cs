/*
 * Forwards each velocity change to the TrailHandler on every player water trail, so each trail
 * must carry one.
 */
using UnityEngine;

namespace Simulation
{
    public class TrailsControllerPlayer : TrailsController
    {
        public override void setTrailsBehaviour(Velocity currentVelocity)
        {
            foreach (var trail in waterTrails)
            {
                trail.GetComponent<TrailHandler>().setSpeed(currentVelocity);
            }
        }
    }
}
