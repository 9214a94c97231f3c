namespace GameKit
{
    /// <summary>
    /// One kind of play: owns the timers of one round, which stop while it is disabled.
    /// </summary>
    public class Gameplay : IUpdate
    {
        public TimerMgr mgr_timer;

        public virtual void init()
        {
            mgr_timer = TimerMgr.Create();
        }

        public virtual void start()
        {
        }

        public virtual void update(float dt)
        {
        }

        public virtual void fixedUpdate(float dt)
        {
            mgr_timer.fixedUpdate(dt);
        }

        public virtual void enable()
        {
            mgr_timer.enable();
        }

        public virtual void disable()
        {
            mgr_timer.disable();
        }
    }
}
