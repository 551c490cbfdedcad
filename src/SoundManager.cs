using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the BGM and SE clips of its inspector arrays through its own AudioSources. The first scene
/// holds it and it persists across scene loads, so the BGM carries on from scene to scene.
/// BGM numbers: 0 fever, 1 room, 2 novel, 3 title, 4 to 7 the story moods (the enum BGM names
/// the ones LawTalkCtrl asks for by name).
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	//	***	BGM番号(名前で呼ぶもの)
	//	4, 5 and 6 are the story numbers YutoTalkCtrl and KaiTalkCtrl play at the same points of
	//	stories 13 and 14; Calm01 follows them.
	public enum BGM
	{
		Happy02 = 4,
		Calm02 = 5,
		Sunny03 = 6,
		Calm01 = 7,
	}

	const int FEVER_BGM = 0;		//	フィーバー
	const int NORMAL_BGM = 1;		//	部屋
	const int SE_CH = 4;			//	同時に鳴らせるSE数

	//	***	音量
	[System.Serializable]
	public class Volume
	{
		public float BGM = 1f;
		public float SE = 1f;
	}
	public Volume volume = new Volume();

	//	***	音源
	public AudioClip[] BGMClips;
	public AudioClip[] SEClips;

	AudioSource bgmSource;
	AudioSource[] seSources;

	public void Awake()
	{
		//	音源 (a copy removed below still runs until the end of the frame, so it gets them too)
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		seSources = new AudioSource[SE_CH];
		for (int i = 0; i < SE_CH; i++) {
			seSources[i] = gameObject.AddComponent<AudioSource>();
			seSources[i].loop = false;
		}
		UpdateVolume();

		//	他にSoundManagerが作られたとき
		if (this != SingletonMonoBehaviour<SoundManager>.Instance)
		{
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
	}

	//	***	BGM
	//	The same clip already playing goes on without a restart, so a scene that asks again for the
	//	BGM that is playing does not cut it.
	public void PlayBGM(int i_no)
	{
		AudioClip clip = BGMClips[i_no];
		if (bgmSource.clip == clip && bgmSource.isPlaying) {
			return;
		}
		bgmSource.Stop();
		bgmSource.clip = clip;
		bgmSource.volume = volume.BGM;
		bgmSource.Play();
	}

	public void StopBGM()
	{
		bgmSource.Stop();
	}

	//	Fever happens in the room only; it ends back on the room BGM.
	public void feverBGM()
	{
		PlayBGM(FEVER_BGM);
	}

	public void normalBGM()
	{
		PlayBGM(NORMAL_BGM);
	}

	//	***	SE
	//	Plays on a free channel; when all are busy, the first one is cut.
	public void PlaySE(int i_no)
	{
		AudioSource source = seSources[0];
		for (int i = 0; i < seSources.Length; i++) {
			if (!seSources[i].isPlaying) {
				source = seSources[i];
				break;
			}
		}
		source.Stop();
		source.clip = SEClips[i_no];
		source.volume = volume.SE;
		source.Play();
	}

	public void StopSE()
	{
		for (int i = 0; i < seSources.Length; i++) {
			seSources[i].Stop();
		}
	}

	//	Volume changes (TopBackCtrl lowers the BGM under the title) apply to what is playing.
	void UpdateVolume()
	{
		bgmSource.volume = volume.BGM;
		for (int i = 0; i < seSources.Length; i++) {
			seSources[i].volume = volume.SE;
		}
	}

	void Update()
	{
		UpdateVolume();
	}
}
