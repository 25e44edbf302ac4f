/*
 * Draws a full-screen tinted overlay through OnGUI and drives its alpha from coroutines, to fade
 * the screen in or out, flash it, or cover a scene change with an animated loading icon. DoFade,
 * DoFlash, LoadLevel and LoadLevelAsync set the tint in m_fadetype and start a coroutine. The
 * coroutines write m_fadeAlpha and m_isFading each frame, and OnGUI reads both to draw. Nothing is
 * drawn while m_isFading is NULL. No started coroutine is stopped here, so overlapping calls leave
 * several of them writing the same fields each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
	public enum FadeStatus
	{
		NULL,
		IN,
		OUT,
		/// <summary>
		/// Set by FadeOut when it ends, so the overlay stays drawn at its last alpha until a
		/// fade-in finishes.
		/// </summary>
		FILLING,
	}

	public enum FadeType
	{
		NULL,
		Black,
		White,
		Red,
		Green,
		Blue,
	}

	private Texture2D m_Texture;
	private List<Texture2D> m_LoadingTextures;

	private Texture2D m_LoadingTexture00;
	private Texture2D m_LoadingTexture01;

	private float m_fadeAlpha;
	private FadeType m_fadetype;
	private FadeStatus m_isFading;

	private int m_LoadingAnimeMax = 2;
	/// <summary>
	/// Seconds each loading frame stays up; 0.125 gives 8 frames per second.
	/// </summary>
	private float m_LoadingAnimeWait = 0.125f;

	private int m_ID = -1;
	private int m_Fg = -1;
	private bool m_LoadingIcon;

	private int m_LoadingAnimeFrm;
	private float m_LoadingAnimeTime;

	public AsyncOperation m_async;

	/// <summary>Awake は MonoBehaviour が作成された後に呼び出されます。</summary>
	public void Awake()
	{
		// Instance resolves to one FadeManager. Any other copy removes only this component, not
		// its GameObject, and skips the setup below.
		if (this != Instance)
		{
			Destroy(this);
			return;
		}

		// Keeps the manager alive across scene loads, which TransScene needs so its fade-in half
		// still runs after the new scene is loaded.
		DontDestroyOnLoad(this.gameObject);

		m_Texture = Resources.Load("Textures/tip_bk") as Texture2D;

		{
			m_LoadingTextures = new List<Texture2D>();

			m_LoadingTextures.Add(Resources.Load("Sprite/now_loading_00") as Texture2D);
			m_LoadingTextures.Add(Resources.Load("Sprite/now_loading_01") as Texture2D);
			m_LoadingTextures.Add(Resources.Load("Sprite/now_loading_02") as Texture2D);
			m_LoadingTextures.Add(Resources.Load("Sprite/now_loading_03") as Texture2D);
			m_LoadingTextures.Add(Resources.Load("Sprite/now_loading_04") as Texture2D);

			m_LoadingAnimeMax = m_LoadingTextures.Count;
			// Starting on the last frame makes TexAnime's first step wrap to frame 0.
			m_LoadingAnimeFrm = (m_LoadingAnimeMax-1);
		}
	}

	/// <summary>開始時に1度だけ Update 関数が呼び出される前に呼ばれます。</summary>
	private void Start()
	{
	}

	/// <summary>レンダリングしてGUIイベントを処理するためにOnGUIが呼び出されます。</summary>
	public void OnGUI()
	{
		if (m_isFading == FadeStatus.NULL)
		{
			return;
		}

		// NULL and Black both fall through to the default black tint.
		switch (m_fadetype)
		{
			case FadeType.White: GUI.color = new Color(1.0f, 1.0f, 1.0f, m_fadeAlpha); break;
			case FadeType.Red: GUI.color = new Color(1.0f, 0.0f, 0.0f, m_fadeAlpha); break;
			case FadeType.Green: GUI.color = new Color(0.0f, 1.0f, 0.0f, m_fadeAlpha); break;
			case FadeType.Blue: GUI.color = new Color(0.0f, 0.0f, 1.0f, m_fadeAlpha); break;
			default: GUI.color = new Color(0.0f, 0.0f, 0.0f, m_fadeAlpha); break;
		}
		if (m_Texture)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_Texture);
		}

		Texture2D m_Texture2 = null;
		// The frame is looked up on every drawn frame, even when no icon is shown, so Awake must
		// have filled the list first.
		m_Texture2 = m_LoadingTextures[m_LoadingAnimeFrm] as Texture2D;
		if (m_LoadingIcon && m_Texture2)
		{
			Vector2 size = new Vector2(m_Texture2.width, m_Texture2.height);
			// Bottom-right corner with a 5-pixel margin: on a 1920x1080 screen a 128x64 icon lands
			// at (1787, 1011).
			Rect target_rect = new Rect(Screen.width-5-size.x, Screen.height - 5 - size.y, size.x, size.y);

			// A white tint with the overlay's alpha makes the icon fade together with the overlay.
			GUI.color = new Color(1.0f, 1.0f, 1.0f, m_fadeAlpha);
			GUI.DrawTexture(target_rect, m_Texture2);
		}

		GUI.matrix = Matrix4x4.identity;

	}

	/// <summary>フレームの更新があるたびに Update が呼び出されます。</summary>
	private void Update()
	{
	}

	/// <summary>フェード</summary>
	public bool DoFade(FadeStatus status, FadeType type, float interval)
	{
		return this.DoFade(status, type, -1, -1, interval);
	}

	/// <summary>フェード</summary>
	public bool DoFade(FadeStatus status, FadeType type, int id, int fg, float interval)
	{
		m_ID = id;
		m_Fg = fg;
		m_fadetype = type;
		// Only IN and OUT start a coroutine; NULL or FILLING just store the tint and still return
		// true.
		if (status == FadeStatus.IN)
		{
			StartCoroutine(FadeIn(interval));
		}

		if (status == FadeStatus.OUT)
		{
			StartCoroutine(FadeOut(interval));
		}

		return true;
	}

	/// <summary>フラッシュ</summary>
	public bool DoFlash(FadeType type, float interval, int cnt)
	{
		m_fadetype = type;
		StartCoroutine(Flash(cnt, interval));
		return true;
	}

	/// <summary>フェード</summary>
	public bool IsFade()
	{
		// True during IN, OUT and FILLING, so it stays true after a finished fade-out until a
		// fade-in ends.
		if (m_isFading == FadeStatus.NULL)
		{
			return false;
		}
		return true;
	}

	/// <summary>手軽に暗転シーン切り替えを実行</summary>
	public void LoadLevel(string scene, float interval)
	{
		m_fadetype = FadeType.Black;
		StartCoroutine(TransScene(scene, interval, false));
	}

	/// <summary>非同期LoadLevel</summary>
	public AsyncOperation LoadLevelAsync(string scene, float interval)
	{
		m_fadetype = FadeType.Black;
		StartCoroutine(TransScene(scene, interval, true));

		// StartCoroutine runs TransScene synchronously up to its first yield, which comes after
		// m_async is assigned, so this returns the operation just started.
		return m_async;
	}

	/// <summary>フェードアウト</summary>
	private IEnumerator FadeOut(float interval)
	{
		m_isFading = FadeStatus.OUT;

		float time = 0;
		while (time <= interval)
		{
			// time / interval is the elapsed fraction and Lerp clamps it; with interval 0.5, alpha
			// is 0.5 after 0.25 s.
			m_fadeAlpha = Mathf.Lerp(0f, 1f, time / interval);
			time += Time.deltaTime;
			yield return 0;
		}
		// FILLING rather than NULL keeps OnGUI drawing over the covered screen.
		m_isFading = FadeStatus.FILLING;
	}

	/// <summary>フェードイン</summary>
	private IEnumerator FadeIn(float interval)
	{
		m_isFading = FadeStatus.IN;
		float time = 0;
		while (time <= interval)
		{
			m_fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
			time += Time.deltaTime;
			yield return 0;
		}
		m_isFading = FadeStatus.NULL;
	}

	/// <summary>フラッシュ</summary>
	private IEnumerator Flash(int cnt, float interval)
	{
		int lop = 0;

		// A cnt of zero or less skips the loop and only clears the status. Each cycle fades up and
		// then down over interval seconds each, so cnt 3 with interval 0.1 runs for about 0.6 s.
		while (lop < cnt)
		{
			float time = 0;
			m_isFading = FadeStatus.OUT;
			while (time <= interval)
			{
				m_fadeAlpha = Mathf.Lerp(0f, 1f, time / interval);
				time += Time.deltaTime;
				yield return 0;
			}

			time = 0;
			m_isFading = FadeStatus.IN;
			while (time <= interval)
			{
				m_fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
				time += Time.deltaTime;
				yield return 0;
			}

			lop++;
		}

		m_isFading = FadeStatus.NULL;
	}

	/// <summary>暗転遷移</summary>
	private IEnumerator TransScene(string scene, float interval, bool sync_fg=false)
	{
		float time = 0;

		//フェードアウト
		m_LoadingIcon = true;

		// TexAnime keeps advancing the icon frame until m_LoadingIcon is cleared at the end.
		StartCoroutine(TexAnime(0));

		if (sync_fg)
		{
			m_async = Application.LoadLevelAsync(scene);
			// With activation held off, Unity's progress stops at 0.9 once loading is done, so the
			// loop waits for the load without switching scenes.
			m_async.allowSceneActivation = false;

			while (m_async.progress < 0.9f)
			{
				yield return new WaitForSeconds(0);
			}

			yield return new WaitForSeconds(0.1f);
		}

		m_isFading = FadeStatus.OUT;
		while (time <= interval)
		{
			m_fadeAlpha = Mathf.Lerp(0f, 1f, time / interval);
			time += Time.deltaTime;
			yield return 0;
		}

		//シーン切り替え中..
		if (!sync_fg)
		{
			// The blocking load runs while the overlay fully covers the screen.
			Application.LoadLevel(scene);
		}
		else
		{
			// Activation is released only after the fade-out, and yielding the operation waits
			// until the new scene is active.
			m_async.allowSceneActivation = true;
			yield return m_async;
		}


		//フェードイン
		time = 0;
		m_isFading = FadeStatus.IN;
		while (time <= interval)
		{
			m_fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
			time += Time.deltaTime;
			yield return 0;
		}

		m_isFading = FadeStatus.NULL;
		// Clearing this ends TexAnime's loop.
		m_LoadingIcon = false;
	}

	/// <summary>ローディングアイコンのアニメーション</summary>
	private IEnumerator TexAnime(float interval)
	{
		float time = 0;

		while(m_LoadingIcon)
		{
			m_LoadingAnimeTime += Time.deltaTime;
			// A frame changes once more than m_LoadingAnimeWait seconds have built up; the timer
			// resets to 0, dropping any surplus.
			if(m_LoadingAnimeTime> m_LoadingAnimeWait)
			{
				m_LoadingAnimeTime = 0;

				m_LoadingAnimeFrm++;
				// Wraps after the last frame, so with 5 textures the order is 0 to 4 and then 0
				// again.
				if(m_LoadingAnimeFrm>= m_LoadingAnimeMax)
				{
					m_LoadingAnimeFrm = 0;
				}
			}

			time += Time.deltaTime;
			yield return 0;
		}
	}
}
