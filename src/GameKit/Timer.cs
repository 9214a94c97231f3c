namespace GameKit
{
    /// <summary>
    /// Counts fixed-step time once started and, when its time is reached, ends and calls its
    /// callback once; a disabled timer does not count.
    /// </summary>
    public class Timer
    {
        public string name;

        private float time_;
        private float elapsed_;
        private bool started_;
        private bool enabled_ = true;
        private bool ended_;
        private Callback on_complete_;

        public Timer setTimer(float seconds)
        {
            time_ = seconds;
            return this;
        }

        public Timer setComplete(Callback callback)
        {
            on_complete_ = callback;
            return this;
        }

        public void start()
        {
            elapsed_ = 0;
            started_ = true;
            ended_ = false;
        }

        public void fixedUpdate(float dt)
        {
            if (!started_ || !enabled_ || ended_) return;

            elapsed_ += dt;
            if (elapsed_ >= time_)
            {
                complete(true);
            }
        }

        public void enable()
        {
            enabled_ = true;
        }

        public void disable()
        {
            enabled_ = false;
        }

        /// <summary>
        /// Ends the timer now, calling its callback only when do_complete is true.
        /// </summary>
        public void complete(bool do_complete)
        {
            if (ended_) return;

            ended_ = true;
            if (do_complete && null != on_complete_)
            {
                on_complete_();
            }
        }

        public bool isEnded()
        {
            return ended_;
        }
    }
}
