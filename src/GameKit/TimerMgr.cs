/*
 * Runs a list of Timer objects on fixed-step updates. push starts a timer and adds it. Each
 * fixedUpdate advances every timer in order and drops those that report ended, but does nothing
 * while the manager is locked. Timers are found by name with a linear scan: findTimer returns the
 * first match, while enable and disable act on every match. Get gives the shared instance, while
 * Create builds a separate one on each call.
 */
using System.Collections.Generic;

namespace GameKit
{
    //==============================================================
    // Summary：时间管理
    //==============================================================
    public class TimerMgr : Manager
    {
        private static TimerMgr _manager;

        /// <summary>
        /// Names need not be unique, and several timers may share one.
        /// </summary>
        private List<Timer> _timers = new List<Timer>();

        public static TimerMgr Get()
        {
            if(_manager == null)
            {
                _manager = new TimerMgr();
                _manager.init();
                return _manager;
            }
            else
            {
                return _manager;
            }
        }



        /// <summary>
        /// 初始化
        /// </summary>
        public override bool init()
        {            
            return base.init();
        }
        /// <summary>
        /// 查找定时器
        /// </summary>
        /// <returns>The timer.</returns>
        /// <param name="name">Name.</param>
        public Timer findTimer(string name)
        {
            for (int i = 0; i < _timers.Count; i++)
            {
                if(name == _timers[i].name)
                {
                    return _timers[i];
                }
            }
            return null;
        }


        public void push(Timer timer)
        {
            // start runs before the timer joins the list.
            timer.start();
            _timers.Add(timer);
        }
        /// <summary>
        /// 关闭定时器
        /// </summary>
        public void disable(string name)
        {
            for (int i = 0; i < _timers.Count; i++)
            {
                if(name == _timers[i].name)
                {
                    _timers[i].disable();
                }
            }
        }
        /// <summary>
        /// 启动定时器
        /// </summary>
        public void enable(string name)
        {
            for (int i = 0; i < _timers.Count; i++)
            {
                if(name == _timers[i].name)
                {
                    _timers[i].enable();
                }
            }
        }

        /// <summary>
        /// 结束所有计时器
        /// </summary>
        /// <param name="do_complete"></param>
        public void completeAll(bool do_complete = false)
        {
            for (int i = 0; i < _timers.Count; i++)
            {
                _timers[i].complete(do_complete);
            }
        }

        /// <summary>
        /// 固定更新
        /// </summary>
        /// <param name="dt"></param>
        public override void fixedUpdate(float dt)
        {
            if (locked) return;
            // i moves on only when nothing was removed, because RemoveAt shifts the next timer
            // into slot i. For example, with timers A, B and C where B ends: A is checked at 0, B
            // is removed at 1, and C is then checked at 1.
            for (int i = 0; i < _timers.Count; )
            {
                _timers[i].fixedUpdate(dt);

                if (_timers[i].isEnded())
                {
                    _timers.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }


       }

        /// <summary>
        /// Nothing in this class keeps a reference to the manager made here.
        /// </summary>
        public static TimerMgr Create(){
            var t = new TimerMgr();
            t.init();
            return t;
        }
    }
}
