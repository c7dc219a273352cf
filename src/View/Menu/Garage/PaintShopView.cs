using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu.Garage
{
	/// <summary>
	/// Paint shop view; it shows a paged grid of colours from ColorList, PageItemCount swatches per
	/// page.
	/// </summary>
	public class PaintShopView : EventView
	{
		public RectTransform ContentContainer;
		public GameObject PaintButton;
		public int PageCount { get; set; }
		
		private int _pageIndex;
		public Color[] ColorList;

		public int PageItemCount = 6;

		[UsedImplicitly]
		protected override void Start()
		{
			base.Start();
			// A partial last page counts: 13 colours over 6 per page gives 3 pages.
			PageCount = Mathf.CeilToInt((float)ColorList.Length / PageItemCount);
		}

		/// <summary>
		/// A positive swipe delta turns to the previous page; zero or a negative delta turns to the
		/// next page.
		/// </summary>
		private void OnSwipe(float delta)
		{
			if (delta > 0)
			{
				OnPreClick();
			}
			else
			{
				OnNextClick();
			}
		}

		public void SetPage(int index)
		{
			_pageIndex = index;
			// Swatches are filled in order from the page's first colour index; page 1 with 6 per
			// page starts at colour 6. Swatches past the last colour are hidden on a partial page.
			var start = _pageIndex*PageItemCount;
			foreach (Transform t in ContentContainer.transform)
			{
				t.gameObject.SetActive(start < ColorList.Length);
				if (start < ColorList.Length)
					t.GetChild(0).GetComponent<Image>().color = ColorList[start];
				start ++;
			}
		}

		public void OnPreClick()
		{
			dispatcher.Dispatch(PaintShopEvent.PlaySound);
			var index = _pageIndex;
			index--;
			if (index < 0)
			{
				// Going back from the first page wraps around to the last page.
				index = PageCount - 1;
			}
			SetPage(index);
		}

		public void OnNextClick()
		{
			dispatcher.Dispatch(PaintShopEvent.PlaySound);
			var index = _pageIndex;
			index ++;
			if (PageCount == index)
			{
				index = 0;
			}
			SetPage(index);
		}

		public void OnPaintClick()
		{
			dispatcher.Dispatch(PaintShopEvent.Paint);
		}

		public void OnChangeColor(int index)
		{
			// The absolute colour index is the page start plus the swatch index; page 2, swatch 3
			// gives colour 15.
			var realIndex = _pageIndex*PageItemCount;
			realIndex += index;
			dispatcher.Dispatch(PaintShopEvent.ChangeColor, ColorList[realIndex]);
		}
	}
}
