/*
 * Holds the audio mixer and an indexed list of sources that AudioManagerMediator plays by index.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Audio;

namespace Assets.Scripts.View.Manager
{

public class AudioManager : EventView
{
	public AudioMixer mixer;
	public AudioSource[] sourceList;
}
}
