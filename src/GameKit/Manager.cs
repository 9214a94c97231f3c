using System.Collections.Generic;


namespace GameKit
{
    /// <summary>
    /// 管理基类
    /// </summary>
    public class Manager : IUpdate
    {
        /// <summary>
        /// 需要update的对象
        /// </summary>
        /// <value>The updates.</value>
        public List<IUpdate> updates{ get; set; }

        /// <summary>
        /// 锁定
        /// </summary>
        /// <value>The locked.</value>
        public bool locked { get; set; }
        /// <summary>
        /// 初始化
        /// </summary>
        public virtual bool init()
        {
            // enable and disable iterate updates, which is null until this runs.
            updates = new List<IUpdate>();
            return true;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="dt">Dt.</param>
        public virtual void update(float dt)
        {
            if (locked) return;
        }
        /// <summary>
        /// 固定时间更新
        /// </summary>
        /// <param name="dt">Dt.</param>
        public virtual void fixedUpdate(float dt)
        {
            if (locked) return;
            
        }
        /// <summary>
        /// 开启更新
        /// </summary>
        public virtual void enable()
        {
            // Unlocks first, then re-enables children in list order; disable mirrors this.
            locked = false;
            for(int i = 0; i < updates.Count; i++)
            {
                updates[i].enable();
            }
        }
        /// <summary>
        /// 关闭更新
        /// </summary>
        public virtual void disable()
        {
            locked = true;
            for(int i = 0; i < updates.Count; i++)
            {
                updates[i].disable();
            }
        }



    }
}
