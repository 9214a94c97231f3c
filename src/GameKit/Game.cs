/*
 * Runs a list of IUpdate parts in list order for each frame, fixed step, enable and disable call,
 * and is itself an IUpdate. init must run first, because it creates the list that every other
 * method reads. destroy only empties the list, so later calls do nothing instead of failing.
 */
using System.Collections.Generic;

namespace GameKit
{
    /// <summary>
    /// The game: hands each frame to its updates in list order.
    /// </summary>
    public class Game : IUpdate
    {
        /// <summary>
        /// Null until init; the order of the entries here is the order they are called in.
        /// </summary>
        public List<IUpdate> updates;

        public virtual void init()
        {
            updates = new List<IUpdate>();
        }

        public virtual void update(float dt)
        {
            for (int i = 0; i < updates.Count; i++)
            {
                updates[i].update(dt);
            }
        }

        public virtual void fixedUpdate(float dt)
        {
            for (int i = 0; i < updates.Count; i++)
            {
                updates[i].fixedUpdate(dt);
            }
        }

        public virtual void enable()
        {
            for (int i = 0; i < updates.Count; i++)
            {
                updates[i].enable();
            }
        }

        public virtual void disable()
        {
            for (int i = 0; i < updates.Count; i++)
            {
                updates[i].disable();
            }
        }

        public virtual void destroy()
        {
            updates.Clear();
        }
    }
}
