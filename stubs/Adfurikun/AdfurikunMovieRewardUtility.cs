// Stand-in for the Adfurikun reward-video SDK: an ad service that can't be had here. It reports
// to the object given to setMovieRewardSrcObject through SendMessage("MovieRewardCallback",
// ArrayList{status, key, param}): preparing succeeds unless the host's reachability is
// NotReachable; playing a prepared video reports START, FINISH when the video has played
// (VIDEO_SECONDS of game time later), CLOSE a second after that, then prepares the next video.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility
{
	public enum ADF_MovieStatus
	{
		MOVIE_REWARD_PREPARE_OK,
		MOVIE_REWARD_START,
		MOVIE_REWARD_FINISH,
		MOVIE_REWARD_CLOSE,
		MOVIE_REWARD_FAILED
	}

	const string KEY = "movie_reward";
	const float VIDEO_SECONDS = 3f;
	static AdfurikunMovieRewardUtility s_instance;
	static AdfurikunMovieRewardUtility() { UnityHost.ResetHooks += delegate { s_instance = null; }; }

	public static AdfurikunMovieRewardUtility instance { get { return s_instance ?? (s_instance = new AdfurikunMovieRewardUtility()); } }

	GameObject m_src;
	bool m_prepared;

	public void setMovieRewardSrcObject(GameObject obj) { m_src = obj; }

	public void initializeMovieReward()
	{
		UnityHost.NextFrame(delegate
		{
			m_prepared = Application.internetReachability != NetworkReachability.NotReachable;
			Report(m_prepared ? ADF_MovieStatus.MOVIE_REWARD_PREPARE_OK : ADF_MovieStatus.MOVIE_REWARD_FAILED);
		});
	}

	public void playMovieReward()
	{
		if (!m_prepared)
		{
			UnityHost.NextFrame(delegate { Report(ADF_MovieStatus.MOVIE_REWARD_FAILED); });
			return;
		}
		m_prepared = false;
		UnityHost.NextFrame(delegate
		{
			Report(ADF_MovieStatus.MOVIE_REWARD_START);
			After(VIDEO_SECONDS, delegate
			{
				Report(ADF_MovieStatus.MOVIE_REWARD_FINISH);
				After(1f, delegate { Report(ADF_MovieStatus.MOVIE_REWARD_CLOSE); initializeMovieReward(); });
			});
		});
	}

	// Runs the action on the first frame at least the given seconds of game time from now.
	static void After(float seconds, System.Action action)
	{
		float at = Time.time + seconds;
		System.Action wait = null;
		wait = delegate { if (Time.time >= at) action(); else UnityHost.NextFrame(wait); };
		UnityHost.NextFrame(wait);
	}

	void Report(ADF_MovieStatus status)
	{
		if (m_src != null) m_src.SendMessage("MovieRewardCallback", new ArrayList { (int)status, KEY, "" });
	}
}
