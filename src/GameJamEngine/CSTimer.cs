using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameJamEngine
{
    /// <summary>
    /// Countdowns by key, counted in Update.
    /// </summary>
    public class CSTimer : UnitySingleton<CSTimer>
    {
        private class CoolDown
        {
            public float left;
            public Action<float> onTick;
            public Action onDone;
        }

        private Dictionary<string, CoolDown> coolDowns = new Dictionary<string, CoolDown>();

        /// <summary>
        /// onTick, when given, gets the seconds left each frame; onDone runs once they are up. A key
        /// set again starts over.
        /// </summary>
        public void SetupCoolDown(string key, float seconds, Action<float> onTick, Action onDone)
        {
            coolDowns[key] = new CoolDown { left = seconds, onTick = onTick, onDone = onDone };
        }

        protected override void Update()
        {
            // A callback may set up a countdown, so the keys are copied first.
            foreach (string key in new List<string>(coolDowns.Keys))
            {
                CoolDown coolDown = coolDowns[key];
                coolDown.left -= Time.deltaTime;
                if (coolDown.left > 0)
                {
                    coolDown.onTick?.Invoke(coolDown.left);
                    continue;
                }
                coolDowns.Remove(key);
                coolDown.onDone?.Invoke();
            }
        }
    }
}
