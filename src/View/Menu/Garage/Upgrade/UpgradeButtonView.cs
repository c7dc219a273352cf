/*
 * One garage upgrade button. Its type comes from its position among its siblings, and on start
 * that type selects the sprite and the title key. The mediator sets level, price and the disabled
 * state, and a click dispatches Upgrade for the mediator to handle.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using JetBrains.Annotations;
using SmartLocalization;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu.Garage.Upgrade
{
	public class UpgradeButtonView : EventView
	{
		public Slider LevelBar;
		public Text PriceLabel;
		public Text Title;
		public Image Picture;
		public Image CoinIcon;
		public GameObject Button;

		private bool _disabled;
		/// <summary>
		/// Starts at -1 so the first assignment, even 0, moves the bar.
		/// </summary>
		private int _level = -1;

		/// <summary>
		/// Gets the type.
		/// </summary>
		/// <value>The type.</value>
		public UpgradeType Type
		{
			// Sibling order must match UpgradeType values: the first sibling is type 0, the second
			// type 1.
			get { return (UpgradeType) transform.GetSiblingIndex(); }
		}

		/// <summary>
		/// Sets the price.
		/// </summary>
		/// <value>The price.</value>
		public string Price
		{
			set { PriceLabel.text = value; }
		}

		/// <summary>
		/// Gets or sets the level.
		/// </summary>
		/// <value>The level.</value>
		public int Level
		{
			get { return _level; }
			set
			{
				if (_level == value)
				{
					return;
				}
				_level = value;
				LevelBar.value = _level;
			}
		}

		public bool Disabled
		{
			get { return _disabled; }
			set
			{
				_disabled = value;
				// Setting false only clears the flag; the grey colour, hidden coin and Full label
				// remain.
				if (value)
				{
					Button.GetComponent<Image>().color = Color.grey;
					CoinIcon.gameObject.SetActive(false);
					PriceLabel.text = LanguageManager.Instance.GetTextValue("Full");
				}
			}
		}

		protected override void Start()
		{
			base.Start();
			// Both the sprite path and the title key embed the type name, e.g. upgradeTypeEngine
			// and UpgradeEngineTitle.
			Picture.sprite = Resources.Load<Sprite>("GUI/Sprites/upgradeType" + Type);
			Title.gameObject.GetComponent<Assets.Scripts.Util.Translate>().SetKey("Upgrade" + Type + "Title");
		}

		public void OnUpgradeClick()
		{
			dispatcher.Dispatch(UpgradeButtonEvent.Upgrade);
		}
	}
}
