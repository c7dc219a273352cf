/*
 * Holds the message row view, whose setters fill title, body and an unread icon, and the messages
 * screen mediator. On registration the mediator adds one row per message in the model; on close it
 * goes back a screen, plays a click and destroys itself.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using UnityEngine;

using Assets.Scripts.Event;
using Assets.Scripts.Enum;
using Assets.Scripts.Model.Message;

namespace Assets.Scripts.View.Menu
{
    public class MessageListItem : EventView
    {
        public Text TitleLabel;
        public Text ContentLabel;
        public Image NewIcon;

        public string Title {
            set {
                TitleLabel.text = value;
            }
        }

        public string Content {
            set {
                ContentLabel.text = value;
            }
        }

        public MessageState Status
        {
            set {
                // The icon shows only for unread messages.
                NewIcon.gameObject.SetActive(value == MessageState.Unread);
            }
        }

    }

    public class MessagesScreenMediator : EventMediator
    {
        [Inject]
        public MessagesScreenView view { get; set; }

        [Inject]
        public IMessageModel messageModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(MessagesScreenEvent.Close, OnClose);
            // Rows appear in the model's list order, each stacked below the last by Add.
            foreach(var message in messageModel.List)
            {
                view.Add(message);
            }
        }

        private void OnClose(IEvent payload)
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.Back);
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            Destroy(gameObject);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(MessagesScreenEvent.Close, OnClose);
        }
    }
}
