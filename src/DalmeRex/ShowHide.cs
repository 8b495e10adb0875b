/*
 * Keeps a set of buttons shown only while at least one in-game menu object is active. Start adds a
 * ShowHideEvents helper to each menu object and sets the buttons from the current menu state. From
 * then on, each helper reports its object being enabled or disabled through the static Callback,
 * and each subscribed Listener shows or hides its buttons. Because Callback is static, a menu
 * change under one ShowHide instance reaches the Listener of every enabled instance.
 */
using System;
using UnityEngine;
using System.Linq;

namespace DalmeRex
{
    public class ShowHide : MonoBehaviour
    {
        /// <summary>
        /// Shared by all instances; a Listener is added in OnEnable and removed in OnDisable, so a
        /// disabled instance gets no events.
        /// </summary>
        private static System.Action<bool> Callback;

        /// <summary>
        /// Elements to disable to hide in game menu
        /// </summary>
        public GameObject[] menu;
        // Show & Hide in Game menu
        public GameObject btn1;

        /// <summary>
        /// Show & Hide in Game menu
        /// </summary>
        public GameObject btn2;

        /// <summary>
        /// To show or hide another elements "auido mute and unmute"
        /// </summary>
        public GameObject[] btnN;

        private void Listener(bool state)
        {
            if (state)
            {
                if(btn1 != null)
                {
                    btn1.SetActive(true);
                }

                if(btn2 != null)
                {
                    btn2.SetActive(true);
                }

                if(btnN != null)
                {
                    foreach(var item in btnN)
                    {
                        if (item != null)
                        {
                            item.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                // Hides only when no non-null menu object is still active, so closing one of two
                // open menus keeps the buttons shown.
                if (menu.ToList().FindIndex(go => go != null && go.activeInHierarchy) == -1)
                {
                    if(btn1 != null)
                    {
                        btn1.SetActive(false);
                    }

                    if (btn2 != null)
                    {
                        btn2.SetActive(false);
                    }

                    if (btnN != null)
                    {
                        foreach (var item in btnN)
                        {
                            if (item != null)
                            {
                                item.SetActive(false);
                            }
                        }
                    }

                }
            }
        } 

        /// <summary>
        /// Added to each menu object in Start; its OnEnable and OnDisable turn that object's
        /// visibility changes into Callback calls.
        /// </summary>
        private class ShowHideEvents: MonoBehaviour
        {
            private void OnEnable()
            {
                if(ShowHide.Callback != null)
                {
                    ShowHide.Callback(true);
                }
            }

            private void OnDisable()
            {
                if (ShowHide.Callback != null)
                {
                    ShowHide.Callback(false);
                }
            }
        }

        private void OnEnable()
        {
            ShowHide.Callback += Listener;
        }

        private void OnDisable()
        {
            ShowHide.Callback -= Listener;
        }

        private void Start()
        {
            // Becomes true if any non-null menu object is active at start; with every menu hidden,
            // all buttons start switched off.
            bool state = false;
            // menu itself must be assigned, since its Length is read without a null check; only
            // null entries are skipped.
            for (int i = 0; i < menu.Length; i++)
            {
                if(menu[i] == null)
                {
                    continue;
                }
                menu[i].AddComponent<ShowHideEvents>();

                if (menu[i].activeInHierarchy)
                {
                    state = true;
                }
            }

            if(btn1 != null)
            {
                btn1.SetActive(state);
            }

            if (btn2 != null)
            {
                btn2.SetActive(state);
            }

            if(btnN != null)
            {
                foreach(var item in btnN)
                {
                    if(item != null)
                    {
                        item.SetActive(state);
                    }
                }
            }
        }
    }
}
