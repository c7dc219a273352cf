/*
 * A HUD view that turns model values into UI labels and bars through write-only properties. It
 * reports button clicks and the Escape key as a single ResultEvent that carries a short code. Each
 * setter updates its widget at once. The Time setter reuses fields and one StringBuilder to build
 * mm:ss.fff text.
 */
using System;
using System.Text;
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Game
{
public class HudScreenView : EventView
{
    /// <summary>
    /// The event key on the view's own dispatcher; the short constants below are its payloads.
    /// </summary>
    internal const string ResultEvent = "RESULT_EVENT";

    internal const short ChangeCamera = 0;
    internal const short Pause = 1;
    internal const short Retry = 2;

    public Transform ControlsContainer;

    public Text CoinLabel;
    public Text CollectedCoinLabel;
    public Text LevelLabel;
    public Text TimeLabel;
    public Slider FuelBar;
    public Slider DamageBar;
    public Image FuelBarFill;

    public Color FullColor;
    public Color EmptyColor;
    private int _minutes;
    private int _seconds;
    private int _miliseconds;
    private readonly StringBuilder _builder = new StringBuilder();

    public ControlType Type
    {
        set
        {
            foreach (Transform child in ControlsContainer)
            {
                child.gameObject.SetActive(false);
            }
            // Needs a child named "Type" followed by the enum member's name; all children are
            // hidden first, so only that one ends up visible.
            ControlsContainer.FindChild("Type" + value).gameObject.SetActive(true);
        }
    }

    public int Coin
    {
        set { CoinLabel.text = value.ToString(); }
    }

    public string CollectedCoin
    {
        set
        {
            CollectedCoinLabel.text = value;
            // Replays the label's Animation on every update, so the label needs an Animation
            // component.
            CollectedCoinLabel.gameObject.GetComponent<Animation>().Play();
        }
    }

    public float Time
    {
        set
        {
            // Trace for 125.4567: minutes 2, seconds (int)125 % 60 = 5, milliseconds (5.4567 - 5)
            // * 1000 = 456, so the text is "02:05.456".
            _minutes = (int) (value/60);
            _seconds = (int) value%60;
            _miliseconds = (int) ((value%60 - _seconds)*1000);
            // Empties the shared builder so it can be reused without a new allocation on each
            // tick.
            _builder.Remove(0, _builder.Length);
            _builder.Append(_minutes.ToString("00"));
            _builder.Append(":");
            _builder.Append(_seconds.ToString("00"));
            _builder.Append(".");
            _builder.Append(_miliseconds.ToString("000"));
            TimeLabel.text = _builder.ToString();
        }
    }

    public int Level
    {
        // Text is the localized "Level" string, then a space, then the number.
        set { LevelLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Level") + " " + value; }
    }

    public float Fuel
    {
        set
        {
            FuelBar.value = value;
            // Reads the value back from the slider, which clamps it to its range. The fill colour
            // then moves from EmptyColor toward FullColor, so 25 of a maximum of 100 sits a
            // quarter of the way.
            FuelBarFill.color = Color.Lerp(EmptyColor, FullColor, FuelBar.value/FuelBar.maxValue);
        }
    }

    public float Damage
    {
        set { DamageBar.value = value; }
    }


    public void OnChangeCameraClick()
    {
        dispatcher.Dispatch(ResultEvent, ChangeCamera);
    }

    public void OnPauseClick()
    {
        dispatcher.Dispatch(ResultEvent, Pause);
    }

    public void OnRetryClick()
    {
        dispatcher.Dispatch(ResultEvent, Retry);
    }

    [UsedImplicitly]
    private void Update()
    {
        // The Escape key raises the same Pause result as the pause button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            dispatcher.Dispatch(ResultEvent, Pause);
        }
    }
}
}
