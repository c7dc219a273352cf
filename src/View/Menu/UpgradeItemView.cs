/*
 * Displays one upgrade tile and reports its button press to the mediator as ResultEvent. Setting
 * Type loads the icon sprite and localization keys derived from the type's name; setting Level
 * moves the level bar and picks its fill colour from LevelColors by the level index.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Util;
using SmartLocalization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu
{
	public class UpgradeItemView : EventView
	{
		internal const string ResultEvent = "RESULT_EVENT";

		public Image Image;
		public Text Title;
		public Text Description;
		public GameObject Button;
		public Slider LevelBar;
		public Image LevelBarFill;
		public Text PriceLabel;
		public Image CoinIcon;
		public Color[] LevelColors;

		private UpgradeType _type;
		/// <summary>
		/// Starts at -1 so the first assignment of level 0 is not skipped by the equality check in
		/// Level.
		/// </summary>
		private int _level = -1;

		public UpgradeType Type
		{
			get { return _type; }
			set
			{
				_type = value;
				// The sprite path is built from the enum name, e.g. Engine loads
				// "GUI/Sprites/upgradeTypeEngine".
				Image.sprite = Resources.Load<Sprite>("GUI/Sprites/upgradeType" + value);
				Title.gameObject.GetComponent<Translate>().SetKey("Upgrade" + value + "Title");
				Description.gameObject.GetComponent<Translate>().SetKey("Upgrade" + value + "Description");
			}
		}

		public string Price
		{
			set { PriceLabel.text = value; }
		}

		public int Level
		{
			get { return _level; }
			set
			{
				if (_level == value) return;
				_level = value;
				LevelBar.value = _level;
				// LevelColors needs an entry for every level from 0 up to the highest reachable
				// level, or this index is out of range.
				LevelBarFill.color = LevelColors[_level];
			}
		}

		/// <summary>
		/// Hides the buy button and coin icon and shows the localized "Full" text in the price
		/// label.
		/// </summary>
		public void Disable()
		{
			Button.SetActive(false);
			CoinIcon.gameObject.SetActive(false);
			PriceLabel.text = LanguageManager.Instance.GetTextValue("Full");
		}

		#region Button Events

		public void OnUpgradeClick()
		{
			dispatcher.Dispatch(ResultEvent);
		}

		#endregion
	}
}
