using UnityEngine;
using ZENVORIA;

namespace BattleTech.UI
{
    /// <summary>
    /// The scene's one radar ping marker: an active probe wave pings each target it finds, which
    /// moves the marker to the target's position and shows it for a moment.
    /// </summary>
    public class RadarPingIndicator : SceneSingletonBehavior<RadarPingIndicator>
    {
        public float displayTime = 1.5f;

        private float timeLeft;

        public void Ping(Vector3 position)
        {
            transform.position = position;
            timeLeft = displayTime;
            gameObject.SetActive(true);
        }

        private void Update()
        {
            if (timeLeft > 0f)
            {
                timeLeft -= Time.deltaTime;
                if (timeLeft <= 0f)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
