/*
 * NPC trails ignore velocity changes; the override does nothing.
 */
using UnityEngine;

namespace Simulation
{
    public class TrailsControllerNPC : TrailsController
    {
        public override void setTrailsBehaviour(Velocity currentVelocity)
        {

        }
    }
}
