/*
 * Plays background music on one AudioSource and short sound effects on a pool of twenty sources,
 * with every clip loaded from Resources in Awake. A music request starts at once when nothing
 * plays; otherwise it is held in m_BGM_Reserv while Update fades the current track out, and Update
 * starts the held track once the fade ends. m_BGM, m_BGM_Reserv, m_ReserTime and m_bgm_stop_fg
 * carry this state between PlayBGM, StopBGM and Update. Effects take the first idle source and are
 * dropped when all are busy.
 */
using UnityEngine;

public class SoundCtrl : MonoBehaviour 
{
	
	private AudioClip BGM_01;		
	private AudioClip BGM_02;		
	private AudioClip BGM_03;		
	
	private AudioClip SE_OK;		
	private AudioClip SE_CANCEL;		
	private AudioClip SE_NG;		
	private AudioClip SE_CLOSE;		
	private AudioClip SE_SEL;		
	private AudioClip SE_HIT;		
	private AudioClip SE_CAMERA;		
	private AudioClip SE_TomatTap;		
	private AudioClip SE_TomatApp00;		
	private AudioClip SE_TomatApp01;		
	private AudioClip SE_TomatGet00;		
	private AudioClip SE_TomatGet01;		
	private AudioClip SE_MenuOpen;		
	private AudioClip SE_NEWS;		
	private AudioClip SE_ChengeFarm;		
	private AudioClip SE_ChengeBG;		
	private AudioClip SE_DoBuy;		
	private AudioClip SE_UpgradeFarm;		
	private AudioClip SE_UnlockFarm;		
	private AudioClip SE_StatsChenge;		
	private AudioClip SE_UISelectNew;		
	private AudioClip SE_OmenBonus;		
	private AudioClip SE_GetBonus00;		
	private AudioClip SE_GetBonus01;		

	/// <summary>
	/// Size of the effect pool: at most this many effects sound at once, and a further PlaySE call
	/// returns false until one finishes.
	/// </summary>
	private const int SEMax = 20;
	
	private AudioSource BGMSource;

	private AudioSource[] SESource = new AudioSource[SEMax];			

	/// <summary>
	/// Level each track starts at; fades lower only the source volume, so PlayrResBGM restores this
	/// value for the next track.
	/// </summary>
	private float m_BGM_Volume = 0.85f;

	private float m_SE_Volume = 0.85f ;

	/// <summary>
	/// Some effect fields load the same resource path, so those effects sound alike. The sources
	/// only exist after this runs, so PlayBGM and PlaySE need Awake to have run first.
	/// </summary>
	void Awake () 
	{
		BGM_01	= (AudioClip)Resources.Load( "Sounds/BGM01_C"	);
		BGM_02	= (AudioClip)Resources.Load( "Sounds/BGM01_D"	);
		BGM_03	= (AudioClip)Resources.Load( "Sounds/BGM02_B"	);
		SE_OK			= (AudioClip)Resources.Load( "Sounds/A5_05153"	);
		SE_CANCEL		= (AudioClip)Resources.Load( "Sounds/A5_05158"	);
		SE_SEL			= (AudioClip)Resources.Load( "Sounds/SE07_a"	);
		SE_NG			= (AudioClip)Resources.Load( "Sounds/SE12_b"	);
		SE_CLOSE		= (AudioClip)Resources.Load( "Sounds/SE12_a"	);
		SE_HIT			= (AudioClip)Resources.Load( "Sounds/SE10_b"	);
		SE_CAMERA		= (AudioClip)Resources.Load( "Sounds/CAMERA"	);
		SE_TomatTap		= (AudioClip)Resources.Load( "Sounds/A5_05158"	);
		SE_TomatApp00	= (AudioClip)Resources.Load( "Sounds/SE09_b"	);
		SE_TomatApp01	= (AudioClip)Resources.Load( "Sounds/SE08_b"	);
		SE_TomatGet00	= (AudioClip)Resources.Load( "Sounds/SE12_a"	);
		SE_TomatGet01	= (AudioClip)Resources.Load( "Sounds/SE11_a"	);
		SE_MenuOpen		= (AudioClip)Resources.Load( "Sounds/SE08_a"	);
		SE_NEWS			= (AudioClip)Resources.Load( "Sounds/SE24_A"	);
		SE_ChengeFarm	= (AudioClip)Resources.Load( "Sounds/SE07_a"	);
		SE_ChengeBG		= (AudioClip)Resources.Load( "Sounds/SE18_a"	);
		SE_DoBuy		= (AudioClip)Resources.Load( "Sounds/SE23_b"	);
		SE_UpgradeFarm	= (AudioClip)Resources.Load( "Sounds/SE13_b"	);
		SE_UnlockFarm	= (AudioClip)Resources.Load( "Sounds/SE13_a"	);
		SE_StatsChenge	= (AudioClip)Resources.Load( "Sounds/SE09_a"	);
		SE_UISelectNew	= (AudioClip)Resources.Load( "Sounds/SE25_B"	);
		SE_OmenBonus	= (AudioClip)Resources.Load( "Sounds/SE26_B"	);
		SE_GetBonus00	= (AudioClip)Resources.Load( "Sounds/SE24_b"	);
		SE_GetBonus01	= (AudioClip)Resources.Load( "Sounds/SE21_b"	);
		BGMSource = gameObject.AddComponent<AudioSource>();
		BGMSource.playOnAwake = false;
		for (int i = 0; i < SEMax; i++) {
			SESource[i] = gameObject.AddComponent<AudioSource>();
			SESource[i].playOnAwake = false;
		}

	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{	
		if(m_bgm_stop_fg > 0)
		{
			// Stop codes 2, 3 and 4 halve the step each time; 1 or any other positive code uses
			// 0.1. Each frame the volume moves that fraction of the way to zero, so from 0.85 at
			// 0.1 it passes 0.01 after about 43 frames, while at 0.0125 it would need about 350
			// frames and the 5-second limit below usually ends it first.
			float sp = 0.1f ;
			if(m_bgm_stop_fg == 2) sp = 0.05f;
			if(m_bgm_stop_fg == 3) sp = 0.025f;
			if(m_bgm_stop_fg == 4) sp = 0.0125f;

			// Clearing m_ReserTime here is what lets PlayBGM accept requests again.
			if( (m_ReserTime + 5.0f < Time.time) || (BGMSource.volume <= 0.01f) )
			{
				m_bgm_stop_fg =0;
				m_ReserTime = 0;
				BGMSource.Stop();
			}
			else
			{
				BGMSource.volume = Mathf.Lerp(BGMSource.volume, 0.0f, sp);
			}
		}
		else if( m_BGM_Reserv != GameBGMType.NULL )
		{
			// Reached only when no fade runs, so a held track starts on the first frame after the
			// fade stops the old one.
			PlayrResBGM();
		}
	}

	

	/// <summary>
	/// BGM再生
	/// </summary>
	public bool PlayBGM( GameBGMType bgm_no, bool roop_fg = true )
	{
		// Stop code 1 gives the quickest fade, 0.1 per frame.
		return PlayBGM( bgm_no, 1, roop_fg );
	}

	/// <summary>
	/// BGM再生
	/// </summary>
	public bool PlayBGM( GameBGMType bgm_no, int fade_fg, bool roop_fg )
	{
		// A track that was set but is no longer playing, such as a non-looping one that ended,
		// lets any request through, even the same track; otherwise a repeat of the current track,
		// a held track or a running fade makes the call return false.
		if(m_BGM != GameBGMType.NULL && BGMSource.isPlaying == false)
		{
		}
		else
		{
			if( bgm_no == m_BGM ) { return false; }
			if( (m_BGM_Reserv != GameBGMType.NULL) || (m_ReserTime != 0) )
			{ 
				return false; 
			}			
		}

		m_BGM_Reserv = bgm_no;
		m_roop_fg = roop_fg;
		// With fade_fg 0 StopBGM starts no fade, so Update swaps to the held track on the next
		// frame without fading; m_ReserTime still blocks requests in between.
		if(BGMSource.isPlaying == true)
		{
			m_ReserTime = Time.time;
			StopBGM(fade_fg);
		}
		else
		{
			PlayrResBGM();
		}
		return true;
	}

	private void PlayrResBGM()
	{
		// Resetting the volume to m_BGM_Volume undoes any fade left on the source.
		if(BGMSource.isPlaying == true) BGMSource.Stop();
		m_BGM = m_BGM_Reserv;
		m_BGM_Reserv = GameBGMType.NULL;
		m_ReserTime = 0;
		BGMSource.clip = GetBGMClip(m_BGM);
		BGMSource.volume = m_BGM_Volume;
		BGMSource.loop = m_roop_fg;
		BGMSource.Play();		
	}

	private GameBGMType m_BGM;
	private GameBGMType m_BGM_Reserv;
	private bool m_roop_fg;

	/// <summary>
	/// 0 means no fade is running; a positive value is the speed code Update reads.
	/// </summary>
	private int m_bgm_stop_fg;
	private float m_ReserTime = 0f;

	public void StopBGM( int fg )
	{
		// A running fade keeps its speed and later stop requests are ignored until it ends; a code
		// of 0 starts nothing and leaves the track playing.
		if(m_bgm_stop_fg > 0) return ;
		m_bgm_stop_fg = fg;

		if(fg > 0) m_ReserTime = Time.time;
	}

	private AudioClip GetBGMClip(GameBGMType type)
	{
		switch( type )
		{
		case GameBGMType.BGM_01		: 	return BGM_01;	
		case GameBGMType.BGM_02		: 	return BGM_02;	
		case GameBGMType.BGM_03		: 	return BGM_03;	
		// Any other value gives a null clip.
		default:return null;
		}
	}

	
	/// <summary>
	/// SE再生
	/// </summary>
	public bool PlaySE( GameSEType se_no )
	{
		// すべてのSE再生チャンネルを検索
		AudioSource SeS_Ptr = null;
		// Sources are scanned in order, so the lowest idle one is reused first.
		for( int i = 0; i < SEMax; i++ ) {
			if(SESource[i].isPlaying == false)
			{
				SeS_Ptr =  SESource[i];
				break;
			}
		}
		
		if( SeS_Ptr == null) { return false; }
		
		// 再生するSE設定
		AudioClip Clip = GetSEClip(se_no);
		
		SeS_Ptr.clip = Clip;
		// Volume is set per play, so SetSEVolume affects only effects started afterwards.
		SeS_Ptr.volume = m_SE_Volume;
		SeS_Ptr.loop = false;
		SeS_Ptr.Play();
		
		return true;
	}

	private AudioClip GetSEClip(GameSEType type)
	{
		switch( type )
		{
		case GameSEType.OK		: 	return SE_OK;	
		case GameSEType.CANCEL		: 	return SE_CANCEL;	
		case GameSEType.SEL		: 	return SE_SEL;	
		case GameSEType.NG		: 	return SE_NG;	
		case GameSEType.CLOSE		: 	return SE_CLOSE;	
		case GameSEType.HIT		: 	return SE_HIT;	
		case GameSEType.CAMERA		: 	return SE_CAMERA;	
		case GameSEType.TomatTap		: 	return SE_TomatTap;	
		case GameSEType.TomatApp00		: 	return SE_TomatApp00;	
		case GameSEType.TomatApp01		: 	return SE_TomatApp01;	
		case GameSEType.TomatGet00		: 	return SE_TomatGet00;	
		case GameSEType.TomatGet01		: 	return SE_TomatGet01;	
		case GameSEType.MenuOpen		: 	return SE_MenuOpen;	
		case GameSEType.NEWS		: 	return SE_NEWS;	
		case GameSEType.ChengeFarm		: 	return SE_ChengeFarm;	
		case GameSEType.ChengeBG		: 	return SE_ChengeBG;	
		case GameSEType.DoBuy		: 	return SE_DoBuy;	
		case GameSEType.UpgradeFarm		: 	return SE_UpgradeFarm;	
		case GameSEType.UnlockFarm		: 	return SE_UnlockFarm;	
		case GameSEType.StatsChenge		: 	return SE_StatsChenge;	
		case GameSEType.UISelectNew		: 	return SE_UISelectNew;	
		case GameSEType.OmenBonus		: 	return SE_OmenBonus;	
		case GameSEType.GetBonus00		: 	return SE_GetBonus00;	
		case GameSEType.GetBonus01		: 	return SE_GetBonus01;	
			
		default:return null;
		}
	}

	/// <summary>
	/// ボリューム調整
	/// </summary>
	public void SetBGMVolume( float vol ) {
		m_BGM_Volume = vol;
		if( BGMSource != null ) {
			// Applies at once to the playing track, even mid-fade, and the fade then continues
			// from this level.
			BGMSource.volume = m_BGM_Volume;
		}
	}
	public float GetBGMVolume() {
		return m_BGM_Volume;
	}
	public void SetSEVolume( float vol ) {
		m_SE_Volume = vol;
	}
	public float GetSEVolume() {
		return m_SE_Volume;
	}
	public void SetMasterVolume( float vol ) {
		// AudioListener.volume scales every source, on top of the BGM and SE volumes.
		AudioListener.volume = vol;
	}
	public void MasterVolumeONOFF( bool fg )
	{
		if(fg == true)
		{
			// Turning sound on sets full volume, not a level given earlier to SetMasterVolume.
			AudioListener.volume = 1.0f;
		}
		else
		{
			AudioListener.volume = 0.0f;
		}
	}
}
