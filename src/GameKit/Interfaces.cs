namespace GameKit
{
    public delegate void Callback();
    public delegate void Callback<T>(T arg);

    /// <summary>
    /// Something driven every frame and every fixed step, which can be switched off.
    /// </summary>
    public interface IUpdate
    {
        void update(float dt);
        void fixedUpdate(float dt);
        void enable();
        void disable();
    }

    /// <summary>
    /// The engine's per-object messages.
    /// </summary>
    public interface IBehavior
    {
        void Awake();
        void Start();
        void Update();
        void LateUpdate();
        void FixedUpdate();
    }

    /// <summary>
    /// The engine's application messages.
    /// </summary>
    public interface IApplication
    {
        void OnApplicationFocus(bool status);
        void OnApplicationPause(bool status);
        void OnApplicationQuit();
    }

    public interface IPosition
    {
        int x { get; set; }
        int y { get; set; }
    }

    public interface ITouch
    {
        void touchBegan(InputInfo info);
        void touchMove(InputInfo info);
        void touchEnded(InputInfo info);
    }
}
