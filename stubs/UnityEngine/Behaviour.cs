// Stand-in for UnityEngine.Behaviour (Unity engine): a component that can be enabled, with the
// lifecycle calls Awake, OnEnable, OnDisable and OnDestroy.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (awoken && gameObject.activeInHierarchy) Lifecycle.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && gameObject != null && gameObject.activeInHierarchy; } }

        /// <summary>Added, or copied by Instantiate: Awake and OnEnable run now if the object is active.</summary>
        internal void Created(bool active)
        {
            if (active) Wake();
        }

        void Wake()
        {
            awoken = true;
            EngineLoop.Register(this);
            Lifecycle.Call(this, "Awake");
            if (enabledValue && !destroyed && gameObject.activeInHierarchy) Lifecycle.Call(this, "OnEnable");
        }

        internal void ActiveChanged(bool nowActive)
        {
            if (!awoken)
            {
                if (nowActive) Wake();
                return;
            }
            // A disabled component returns here with its coroutines still running. Unity stops a
            // MonoBehaviour's coroutines whenever its object is deactivated, enabled or not.
            if (!enabledValue) return;
            Lifecycle.Call(this, nowActive ? "OnEnable" : "OnDisable");
            if (!nowActive && this is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        internal void Destroying(bool wasActive)
        {
            if (!awoken) return;
            if (wasActive && enabledValue) Lifecycle.Call(this, "OnDisable");
            if (this is MonoBehaviour mb) mb.StopAllCoroutines();
            Lifecycle.Call(this, "OnDestroy");
        }

        internal override void OnCopied()
        {
            awoken = false;
        }
    }
}
