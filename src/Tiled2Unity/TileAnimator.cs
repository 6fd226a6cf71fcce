/*
 * Shows a tile's mesh only during its time slot within a repeating animation cycle.
 */
using UnityEngine;

namespace Tiled2Unity
{
	public class TileAnimator : MonoBehaviour
	{
        public float StartTime = -1f;
        public float Duration = -1f;
        public float TotalAnimationTime = -1f;

        private float timer;
        private MeshRenderer meshRenderer;

        void Awake()
        {
            meshRenderer = this.GetComponent<MeshRenderer>();
        }

		void Start ()
		{
            this.timer = 0f;
		}
		
		void Update ()
		{
            timer += Time.deltaTime;
            // Wraps the timer into the cycle: with a total of 1.0, a timer of 2.3 becomes 0.3.
            while (timer > this.TotalAnimationTime)
            {
                timer -= this.TotalAnimationTime;
            }

            // With StartTime 0.5 and Duration 0.25, the mesh is visible while the timer is in
            // [0.5, 0.75).
            meshRenderer.enabled = (timer >= this.StartTime && timer < this.StartTime + this.Duration);
		}
	}
}
