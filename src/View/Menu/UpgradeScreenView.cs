/*
 * Lays out upgrade tiles in a horizontal row inside ContentContainer and turns button presses and
 * the Escape key into ResultEvent with a short code. Each AddShopItem places the next tile one
 * tile width plus padding to the right of the previous one, shifted left by a fixed offset.
 */
using Assets.Scripts.Model.Vo;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu
{
	public class UpgradeScreenView : EventView
	{
		internal const string ResultEvent = "RESULT_EVENT";
		internal const short Back = 0;
		internal const short EarnCoin = 1;
		internal const short Upgrade = 2;
		internal const short Play = 3;

		private const int padding = 30;

		public Text CoinLabel;
		public RectTransform ContentContainer;
		public Text Title;
		public GameObject PlayButton;
		private float width;
		/// <summary>
		/// Counts tiles added so far; it sets each new tile's slot in the row.
		/// </summary>
		private int _itemCount;

		public void AddShopItem(UpgradeVo vo)
		{
			GameObject resource = Resources.Load<GameObject>("GUI/UpgradeItem");
			
			if (resource == null)
			{
				Debug.LogError("UpgradeItem not found in resources.");
				return;
			}
			
			GameObject obj = Instantiate(resource);
			obj.transform.SetParent(ContentContainer, true);
			obj.transform.localScale = Vector3.one;
			RectTransform rectTransform = obj.GetComponent<RectTransform>();
			// Width is taken from the latest tile and reused by ScrollTo, so it stays 0 until a
			// tile has been added.
			width = rectTransform.sizeDelta.x;
			// With width 200, tiles 0, 1 and 2 get x = 30, 260 and 490.
			float x = padding + _itemCount * (width + padding);
			// The offset is half the span of three tiles with four paddings (120 = 4 × 30); with
			// width 200 it is 360, giving local x of -330, -100 and 130.
			float offset = (120f + width * 3) / 2;
			obj.transform.localPosition = new Vector3(x - offset, -padding, 0);
			obj.GetComponent<UpgradeItemView>().Type = vo.Type;
			_itemCount++;
		}

		public void ScrollTo(int index)
		{
			// With width 200, index 2 gives x = 230 - 100 = 130, so the container moves to -130.
			float x = (index - 1) * (width + padding) - width / 2;
			ContentContainer.localPosition = new Vector3(-x, 0, 0);
		}

		public int Coin
		{
			set { CoinLabel.text = value.ToString(); }
		}

		public string CarName
		{
			set { Title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("ShopButton") + " - " + value.ToUpper();}
		}

		#region Button Events

		public void OnBackClick()
		{
			dispatcher.Dispatch(ResultEvent, Back);
		}

		public void OnEarnCoinClick()
		{
			dispatcher.Dispatch(ResultEvent, EarnCoin);
		}

		public void OnPlayClick()
		{
			dispatcher.Dispatch(ResultEvent, Play);
		}

		#endregion

		#region Android specific code

		[JetBrains.Annotations.UsedImplicitly]
		private void Update()
		{
			// Escape, which Unity also reports for the Android back button, acts like the Back
			// button.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				dispatcher.Dispatch(ResultEvent, Back);
			}
		}

		#endregion
	}
}
