// Stand-in for Unity's Renderer and SpriteRenderer (not Unity): draws nothing; tracks visibility in the main camera's view.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;

        static readonly List<Renderer> sShown = new List<Renderer>(); // reported visible last time
        static int sPass;
        bool mShown;
        int mPass;
        readonly int mBornFrame = Time.frameCount;

        public bool isVisible
        {
            get { return Visible(Camera.main); }
        }

        bool Visible(Camera cam)
        {
            return enabled && gameObject.activeInHierarchy && cam != null && cam.Sees(transform.position);
        }

        // At each frame's end: OnBecameVisible / OnBecameInvisible to each renderer's object whose
        // visibility changed. A renderer made during this frame waits for the next (its Start first).
        internal static void UpdateVisibility()
        {
            Camera cam = Camera.main;
            sPass++;
            foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
            {
                if (r == null) continue; // destroyed by an earlier message
                r.mPass = sPass;
                if (r.mBornFrame == Time.frameCount) continue;
                bool now = r.Visible(cam);
                if (now != r.mShown) r.Report(now);
            }
            // Shown ones that went inactive (not found above) or were destroyed.
            for (int i = sShown.Count - 1; i >= 0; i--)
            {
                Renderer r = sShown[i];
                if (r == null) sShown.RemoveAt(i);
                else if (r.mPass != sPass) r.Report(false);
            }
        }

        void Report(bool visible)
        {
            mShown = visible;
            if (visible) sShown.Add(this);
            else sShown.RemoveAll(r => ReferenceEquals(r, this));
            string message = visible ? "OnBecameVisible" : "OnBecameInvisible";
            gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }
}
