/*
 * Turns left-button mouse input into began, move and ended events for every bound ITouch listener.
 * One InputInfo record is shared by all of them. update returns early while locked and otherwise
 * runs onMouse. onTouch fills the same record from each touch's phase. Listeners are given the
 * same InputInfo object every time, so values they keep by reference change with later input
 * unless they copy them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameKit
{
    //输入管理

    public class InputMgr : Manager
    {
        private static InputMgr _manager;

        /// <summary>
        /// Listeners are told in the order they were bound, and the same listener may be bound more
        /// than once.
        /// </summary>
        private List<ITouch> list_touch_;

        private InputInfo input_;




        public static InputMgr Get()
        {
            if(_manager == null)
            {
                _manager = new InputMgr();
                _manager.init();
                return _manager;
            }
            else
            {
                return _manager;
            }
        }

        public override bool init()
        {
            list_touch_ = new List<ITouch>();
            input_ = new InputInfo();
            return base.init();
        }

        public void bind(ITouch touch)
        {
            list_touch_.Add(touch);
        }

        public void unBind(ITouch touch)
        {
            list_touch_.Remove(touch);
        }




        public override void update(float dt)
        {
            // While locked no events fire and the record keeps its last values, so if the button
            // is still held after unlocking, the next move delta covers the whole locked period.
            if (locked) return;
            onMouse(dt);
        }
        /// <summary>
        /// 鼠标交互
        /// </summary>
        /// <param name="dt">Dt.</param>
        void onMouse(float dt)
        {
            //鼠标按下
            if(Input.GetMouseButtonDown(0))
            {
                // position is reset on press so that the first move delta is measured from the
                // press point, not from the end of an earlier drag.
                input_.position = Input.mousePosition;
                input_.timer = 0;
                input_.start_position = Input.mousePosition;
                onInputBegan();
            }
            //一直按下
            else if(Input.GetMouseButton(0))
            {
                input_.last_position = input_.position;
                input_.position = Input.mousePosition;
                input_.delta =  input_.position - input_.last_position;
                
                // timer adds up dt while the button is held; for example, 30 calls with a dt of
                // 0.02 give 0.6.
                input_.timer += dt;
                onInputMove();
            }
            //鼠标抬起
            else if(Input.GetMouseButtonUp(0))
            {
                // On release only position changes; delta and last_position still hold values from
                // the last move.
                input_.position = Input.mousePosition;
                onInputEnded();
                
            }   
        }
        /// <summary>
        /// 触摸交互
        /// </summary>
        /// <param name="dt">Dt.</param>
        void onTouch(float dt)
        {
            if(Input.touchCount > 0)
            {
                // Every touch writes over the one shared record, so with several fingers the
                // listeners see them one after another in the same frame, told apart by id_finger.
                for (int i = 0; i < Input.touchCount; ++i) 
                {
                    Touch touch = Input.touches[i];
                    if (touch.phase == TouchPhase.Began)
                    {
                        input_.loadTouch(touch);
                        // loadTouch runs first, so the began delta is measured from the previous
                        // touch's position; start_position and timer then start fresh.
                        input_.start_position = touch.position;
                        input_.timer = 0; 
                        onInputBegan();
                    }
                    else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                    {
                        input_.loadTouch(touch);
                        input_.timer += dt;
                        onInputMove();
                    }
                    else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        input_.loadTouch(touch);
                        
                        onInputEnded();
                    }
                }
            }
        }

        void onInputBegan()
        {
            // The loop reads Count on each pass, so binding or unbinding inside a callback changes
            // which listeners this pass reaches.
            for(int i = 0; i < list_touch_.Count; i++)
            {
                list_touch_[i].touchBegan(input_);
            }
        }

        void onInputMove()
        {
            for(int i = 0; i < list_touch_.Count; i++)
            {
                list_touch_[i].touchMove(input_);
            }
        }
        void onInputEnded()
        {
            for(int i = 0; i < list_touch_.Count; i++)
            {
                list_touch_[i].touchEnded(input_);
            }
        }
    }
}
