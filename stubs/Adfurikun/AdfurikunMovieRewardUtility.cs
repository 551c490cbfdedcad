// Stand-in for the Adfurikun reward-video SDK: an ad service that can't be had here. It reports
// to the object given to setMovieRewardSrcObject through SendMessage("MovieRewardCallback",
// ArrayList{status, key, param}), one report a frame: preparing succeeds unless the host's
// reachability is NotReachable; playing a prepared video reports START, FINISH and CLOSE.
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
			UnityHost.NextFrame(delegate
			{
				Report(ADF_MovieStatus.MOVIE_REWARD_FINISH);
				UnityHost.NextFrame(delegate { Report(ADF_MovieStatus.MOVIE_REWARD_CLOSE); });
			});
		});
	}

	void Report(ADF_MovieStatus status)
	{
		if (m_src != null) m_src.SendMessage("MovieRewardCallback", new ArrayList { (int)status, KEY, "" });
	}
}
