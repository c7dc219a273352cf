/*
 * Builds the scrolling message list. Add instantiates the template under Content, places it below
 * the earlier rows, fills it from the message and grows Content to fit every row. Clear deletes
 * every row; the cancel button and Escape dispatch Close for the mediator.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using JetBrains.Annotations;

using Assets.Scripts.Event;
using Assets.Scripts.Enum;
using Assets.Scripts.Model.Message;
using Assets.Scripts.Service.BackEnd;

namespace Assets.Scripts.View.Menu
{
    public class MessagesScreenView : EventView
    {
        public RectTransform Content;
        public GameObject ListItemTemplate;

        public void Add(MessageVo messageVo)
        {
            var instance = Instantiate(ListItemTemplate);
            var rt = instance.GetComponent<RectTransform>();
            var height = rt.rect.height;
            var space = 20;
            instance.transform.SetParent(Content);
            // Childcount already includes the new row, so it goes down one row height plus 20 per
            // earlier row: with 100-high rows the third lands at y -240.
            instance.transform.localPosition = new Vector3(0, -(height + space) * (Content.childCount - 1), 0);
            rt.offsetMin = new Vector2(0, rt.offsetMin.y);
            rt.offsetMax = new Vector2(1, rt.offsetMax.y);

            var messageListItem = instance.GetComponent<MessageListItem>();
            messageListItem.Title = messageVo.Title;
            messageListItem.Content = messageVo.Content;
            messageListItem.Status = messageVo.Status;

            // Rows plus the gaps between them: three 100-high rows give 3*100 + 2*20 = 340.
            Content.sizeDelta = new Vector2(Content.sizeDelta.x, height * Content.childCount + space * (Content.childCount - 1));

        }
        public void Clear()
        {
            int count = Content.childCount;
            for (int i = 0; i < count; i++)
            {
                // DestroyImmediate removes the child at once, so index 0 is always the next row;
                // the count is read first because childCount shrinks.
                DestroyImmediate(Content.GetChild(0).gameObject);
            }
        }

        public void OnCancelClick()
        {
            dispatcher.Dispatch(MessagesScreenEvent.Close);
        }

        [UsedImplicitly]
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dispatcher.Dispatch(MessagesScreenEvent.Close);
            }
        }
    }
}
