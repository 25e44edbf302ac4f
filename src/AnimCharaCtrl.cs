/*
 * Drives short effects on a sprite or textured object: frame flipping, alpha fades, single-axis
 * stretches and two grow-and-vanish effects, each held as an AnimePtData record in m_AnimePtList.
 * AnimeStart and its overloads run a coroutine that replaces any record of the same type, applies
 * the starting look at once, waits the given delay and then adds a playing record. Update steps
 * each record when its accumulated time passes its wait, and AnimeUpdate applies that step per
 * type. Started instances also join a static list so Pause and Resume can freeze and restore them
 * together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimCharaCtrl : MonoBehaviour 
{
	/*------------------------------------------------------------*/
	static private List<AnimCharaCtrl> targets = new List<AnimCharaCtrl>();

	public enum ATYPE
	{
		NULL = 0,	/* アニメーションなし */
		TEXCHANGE,	/* テクスチャ変更 */
		FADE,		/* アルファ */
		SCALING_CX,	/* スケーリング */
		SCALING_CY,	/* スケーリング */
		APPEA_DEAD_EFFECT_A,
		DEAD_EFFECT_A,
		MAX,
	};

	public enum ASTATUS
	{
		NULL,
		WAIT,

		RESERVE,

		PLAY,
		END,
		MAX,
	};

	public enum PROGRESS
	{
		NULL,
		IN,
		OUT,
		OUT_OVER,
	};

	public enum ENDPROGRESS
	{
		NULL,
		WAIT,
		LOOP,
		DISAPPEAR,
	};

	/// <summary>
	/// One running effect: m_Frm counts steps toward m_CntMax, m_Time gathers seconds until it
	/// exceeds m_Wait, and only a PLAY status lets a step act.
	/// </summary>
	public class AnimePtData
	{
		public ATYPE	 	m_Type;
		public ASTATUS	 	m_Status;
		public PROGRESS 	m_ProgressFg;
		public ENDPROGRESS 	m_EndProgress;
		public float		m_Wait;
		public float		m_Time;
		public int			m_Frm;
		public int			m_CntMax;

		public AnimePtData(ATYPE atype, PROGRESS progress, ENDPROGRESS end_progress, float wait, int cnt)
		{
			ReSet ();
			m_Type = atype;
			m_ProgressFg = progress;
			m_EndProgress = end_progress;
			m_Wait = wait;
			m_CntMax = cnt;
		}

		/*-----------------------------------------------*/
		public void Start ()
		{
			m_Status = ASTATUS.PLAY;
		}

		/*-----------------------------------------------*/
		public void ReSet ()
		{
			m_Status = ASTATUS.NULL;
			m_Frm = 0;
			m_Time = 0;
		}
	};
	private List<AnimePtData>	m_AnimePtList;

	private Vector3	m_positionF;
	private Vector3	m_scaleF;
	private Vector3	m_rotF;
	private Color	m_colorF;

	/*------------------------------------------------------------*/
	/* テクスチャの差し替え */
	public bool 		m_BillboardFg;
	private IMAGEFTYPE	m_ImageType = IMAGEFTYPE.SPRITE;
	public PTTYPE		m_TexType = PTTYPE.NULL;
	public PSTYPE		m_SpriteType = PSTYPE.NULL;
	public float		m_ImageAnimeTim = 0.2f;

	/*------------------------------------------------------------*/
	/* スプライトの表示切り替えに使う */
	public SpriteRenderer	m_SpriteRender;
	private int				m_shader_fg;
	private Material		m_materiarl;
	private PoolTexture 	m_PoolTexture;
	private GameObject		m_CObject;

	public virtual void OnDestroy()
	{
		targets.Remove(this);
		Destroy(m_materiarl);
	}

	/*-----------------------------------------------*/
	public virtual void Awake() 
	{
		// The pool supplies images by type and frame; the camera object is the billboard target
		// used in Update.
		m_PoolTexture = GameData.GetPoolTexture();
		m_CObject = GameData.GetMainCameraObject ();

		m_AnimePtList = new List<AnimePtData>();

		m_positionF = transform.position;
		m_scaleF = transform.localScale;
		m_rotF = transform.localEulerAngles;
	}

	/*-----------------------------------------------*/
	public virtual void Start () 
	{
		// The static list gains this instance here and loses it in OnDestroy; Pause and Resume
		// walk it.
		targets.Add(this);

		// The renderer gets its own Sprites/Default material, destroyed in OnDestroy; sprite and
		// color are read first and written back so they survive the swap.
		if (m_SpriteRender) 
		{
			Sprite sprite;
			Color color;

			sprite = m_SpriteRender.sprite;
			color = m_SpriteRender.color;
			m_materiarl = new Material (Shader.Find ("Sprites/Default"));
			m_SpriteRender.material = m_materiarl;
			if (sprite) 
			{
				m_SpriteRender.sprite = sprite;
			}
			m_SpriteRender.color = color;
			color = m_SpriteRender.color;
		}

		ChangeTexture (0);
	}

	/*-----------------------------------------------*/
	public virtual void Update () 
	{	
		if (m_AnimePtList != null) 
		{
			if (m_AnimePtList.Count > 0) 
			{
				foreach (AnimePtData pData in m_AnimePtList) 
				{
					// At most one step runs per record per Update, and time beyond the wait is
					// dropped rather than carried over.
					pData.m_Time += Time.smoothDeltaTime;
					
					if (pData.m_Time > pData.m_Wait) {
						pData.m_Time = 0;
						AnimeUpdate (pData);
					}
				}
			}
		}
		if (m_BillboardFg)
		{
			// Billboard mode turns the forward axis toward the main camera every frame.
			transform.LookAt(m_CObject.transform);
		}
	}

	/*-----------------------------------------------*/
	public virtual void FixedUpdate () 
	{
	}

	/*-----------------------------------------------*/
	public void AnimeUpdate(AnimePtData a_data)
	{
		float d_a ,scale, dscale;
		
		// An ended record stays in the list; with DISAPPEAR the object is destroyed on the step
		// after it ended.
		if (a_data.m_Status == ASTATUS.END) 
		{
			if (a_data.m_EndProgress == ENDPROGRESS.DISAPPEAR) 
			{
				DestroyObject(this.gameObject);
			}

			return;
		}
		else if (a_data.m_Status != ASTATUS.PLAY)
		{
			return;
		}

		// With a cap of 30, steps 1 to 29 run the effect; the step reaching 30 either wraps a LOOP
		// record to frame 0, shown at once, or ends it.
		a_data.m_Frm++;

		if (a_data.m_Frm >= a_data.m_CntMax) 
		{
			if (a_data.m_EndProgress == ENDPROGRESS.LOOP) 
			{
				a_data.ReSet();
				a_data.Start();
				ChangeTexture(a_data.m_Frm);
				return;
			}
			a_data.m_Status = ASTATUS.END;
			return;
		}
		
		switch (a_data.m_Type) 
		{
		case ATYPE.TEXCHANGE:
			ChangeTexture(a_data.m_Frm);
			break;
		case ATYPE.FADE:
			if (a_data.m_ProgressFg == PROGRESS.IN) 
			{
				// Fades stop at full opacity going in and at zero otherwise, 0.6 a second, within the
				// 120-step cap.
				if (ChangeAlpha(0.6f*Time.deltaTime ,1) == 1.0f) a_data.m_Status = ASTATUS.END;
			}
			else 
			{
				if (ChangeAlpha(-0.6f*Time.deltaTime ,1) == 0) a_data.m_Status = ASTATUS.END;
			}
			break;
			
			/* 大きさを変更する */
		case ATYPE.SCALING_CX:
			// At 60 frames a second this is 0.2 per step, so 0 to 1 takes about six steps. The
			// test reads the scale before this step's change, so it may pass the target once
			// before the next step clamps and ends; OUT and OUT_OVER head for 0 and 2, and NULL
			// progress changes nothing.
			d_a = 12.0f*Time.deltaTime;
			if (a_data.m_ProgressFg == PROGRESS.IN) 
			{
				scale = transform.localScale.x + d_a;
				if (transform.localScale.x >= 1.0f) 
				{
					transform.localScale = new Vector3 (1.0f, transform.localScale.y, transform.localScale.z);
					a_data.m_Status = ASTATUS.END;
				} 
				else 
				{
					transform.localScale = new Vector3 (scale, transform.localScale.y, transform.localScale.z);
				}
			} 
			else 
			if (a_data.m_ProgressFg == PROGRESS.OUT)
			{
				scale = transform.localScale.x - d_a;
				if (transform.localScale.x <= 0.0f) 
				{
					transform.localScale = new Vector3 (0.0f, transform.localScale.y, transform.localScale.z);
					a_data.m_Status = ASTATUS.END;
				} 
				else 
				{
					transform.localScale = new Vector3 (scale, transform.localScale.y, transform.localScale.z);
				}
			}
			else 
			if (a_data.m_ProgressFg == PROGRESS.OUT_OVER)
			{
				scale = transform.localScale.x + d_a;
				if (transform.localScale.x >= 2.0f) 
				{
					transform.localScale = new Vector3 (2.0f, transform.localScale.y, transform.localScale.z);
					a_data.m_Status = ASTATUS.END;
				} 
				else 
				{
					transform.localScale = new Vector3 (scale, transform.localScale.y, transform.localScale.z);
				}
			}
			break;
		case ATYPE.SCALING_CY:
			// Same rules as SCALING_CX, on the y scale.
			d_a = 12.0f*Time.deltaTime;
			if (a_data.m_ProgressFg == PROGRESS.IN) 
			{
				scale = transform.localScale.y + d_a;
				if (transform.localScale.y >= 1.0f) {
					transform.localScale = new Vector3 (transform.localScale.x, 1.0f, transform.localScale.z);
					a_data.m_Status = ASTATUS.END;
				} else {
					transform.localScale = new Vector3 (transform.localScale.x, scale, transform.localScale.z);
				}
			} 
			else
			if (a_data.m_ProgressFg == PROGRESS.OUT)
			{
				scale = transform.localScale.y - d_a;
				if (transform.localScale.y <= 0.0f) {
					transform.localScale = new Vector3 (transform.localScale.x, 0.0f, transform.localScale.z);
					a_data.m_Status = ASTATUS.END;
				} else {
					transform.localScale = new Vector3 (transform.localScale.x, scale, transform.localScale.z);
				}
			}
			else 
			if (a_data.m_ProgressFg == PROGRESS.OUT_OVER)
			{
				scale = transform.localScale.y + d_a;
				if (transform.localScale.y >= 2.0f) 
				{
					transform.localScale = new Vector3 (transform.localScale.x, 2.0f, transform.localScale.z);
					a_data.m_Status = ASTATUS.END;
				} 
				else 
				{
					transform.localScale = new Vector3 (transform.localScale.x, scale, transform.localScale.z);
				}
			}
			break;
		case ATYPE.APPEA_DEAD_EFFECT_A:
			// With a cap of 30, alpha falls only on frames 16 to 29, by 1/(30 - frame), reaching a
			// full 1 at frame 29 so the object ends transparent; the divisor is never zero because
			// a frame equal to the cap ends the record earlier.
			if (a_data.m_Frm > (a_data.m_CntMax/2))
			{
				ChangeAlpha(-(1.0f/(a_data.m_CntMax - a_data.m_Frm)) ,1);
			}
			dscale = 0.1f;
			// The target is 0.1 per step after the first, so frame 11 aims at 1.0 and frame 29 at
			// 2.8; each step moves halfway from the current scale, starting from the launch value
			// 0.25.
			scale = (a_data.m_Frm - 1)*dscale;
			transform.localScale = Vector3.Lerp(new Vector3(scale,scale,scale), transform.localScale, 0.5f);
			break;
		case ATYPE.DEAD_EFFECT_A:
			// From full opacity, 0.05 a step reaches 0 in about 20 steps, ending before the
			// 30-step cap while scale grows uniformly by 0.1 of x each step.
			if (ChangeAlpha(-0.05f ,1) == 0)
			{
				a_data.m_Status = ASTATUS.END;
			}
			dscale = 0.1f;
			scale = transform.localScale.x + dscale;
			transform.localScale = new Vector3(scale,scale,scale);
			break;
		}
	}

	/*-----------------------------------------------*/
	private void ChangeTexture(int frm)
	{
		// A null image from the pool leaves the previous one showing.
		if (m_ImageType == IMAGEFTYPE.SPRITE) 
		{
			Sprite sprite;
			sprite = m_PoolTexture.GetSprite (m_SpriteType, frm);
			if (sprite)
			{
				m_SpriteRender.sprite = sprite;
			}
		} 
		else
		{
			Texture texture;
			texture = m_PoolTexture.GetTexture (m_TexType, frm);
			if (texture)
			{
				GetComponent<Renderer>().sharedMaterial.mainTexture = texture;
			}
		}
	}

	/*-----------------------------------------------*/
	private float ChangeAlpha(float add_alpha, int fg)
	{
		// fg 0 sets alpha outright, any other value adds to it; the clamped 0..1 result is
		// returned for FADE and DEAD_EFFECT_A to test. The non-sprite path edits the shared
		// material, so other renderers using it change too.
		float alpha = 0;

		if (m_ImageType == IMAGEFTYPE.SPRITE) 
		{
			Color a_color;

			a_color = m_SpriteRender.color;
			if (fg == 0) 
				a_color.a = add_alpha;
			else 
				a_color.a += add_alpha;
			if (a_color.a > 1.0f)
				a_color.a = 1.0f;
			if (a_color.a < 0.0f)
				a_color.a = 0.0f;
			m_SpriteRender.color = a_color;

			alpha = a_color.a;
		} 
		else 
		{
			Color a_color;

			a_color = GetComponent<Renderer>().sharedMaterial.GetColor("_TintColor");
			if (fg == 0) 
				a_color.a = add_alpha;
			else 
				a_color.a += add_alpha;
			if (a_color.a > 1.0f)
				a_color.a = 1.0f;
			if (a_color.a < 0.0f)
				a_color.a = 0.0f;
			GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor", a_color);
			GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor", a_color);

			alpha = a_color.a;
		}
		return alpha;
	}

	/*-----------------------------------------------*/
	public bool AnimeStart(ATYPE atype)
	{
		// NULL progress makes a FADE fade out and a scale reset to 1 then idle until its cap.
		return AnimeStart (atype, PROGRESS.NULL, ENDPROGRESS.NULL);
	}

	/*-----------------------------------------------*/
	public bool AnimeStart (ATYPE atype, PROGRESS progress, ENDPROGRESS end_progress)
	{
		return AnimeStart (atype, progress, end_progress, 0.0f);
	}

	/*-----------------------------------------------*/
	public bool AnimeStartRand(ATYPE atype, PROGRESS progress, ENDPROGRESS end_progress)
	{
		// A random 0 to 0.5 second delay keeps objects started together out of lockstep.
		return AnimeStart(atype, progress, end_progress, 0.0f + Random.Range(0.0f, 0.5f));
	}

	/*-----------------------------------------------*/
	public bool AnimeStart(ATYPE atype, PROGRESS progress, ENDPROGRESS end_progress, float dtime)
	{
		// Returns before the record exists, so DoAnime can still report false right after this
		// call.
		StartCoroutine(AnimeStartCT(atype, progress, end_progress, dtime));
		return true;
	}
	
	/*-----------------------------------------------*/
	private IEnumerator AnimeStartCT(ATYPE atype, PROGRESS progress, ENDPROGRESS end_progress, float dtime)
	{
		float fps = 60.0f;
		AnimePtData a_data;

		/* もし同じアニメーションを入れたら消す */
		if (m_AnimePtList != null) 
		{
			if (m_AnimePtList.Count > 0) 
			{
				// Dropping the running record of this type makes a new start replace it rather
				// than stack.
				m_AnimePtList.RemoveAll(dd => dd.m_Type == atype);
			}
		}

		switch (atype) 
		{
		/* フェード */
		case ATYPE.FADE:
			// The starting look applies before the delay: a fade in starts at 0.01, anything else
			// at full opacity.
			if (progress == PROGRESS.IN)
			{
				ChangeAlpha(0.01f, 0);
			}
			else
			{
				ChangeAlpha(1.0f, 0);
			}
			break;
		/* 横に広がる */
		case ATYPE.SCALING_CX:
			if (progress == PROGRESS.IN)
			{
				transform.localScale = new Vector3 (0.0f, transform.localScale.y, transform.localScale.z);
			}
			else
			{
				transform.localScale = new Vector3 (1.0f, transform.localScale.y, transform.localScale.z);
			}
			break;
		case ATYPE.SCALING_CY:
			if (progress == PROGRESS.IN) 
			{
				transform.localScale = new Vector3 (transform.localScale.x, 0.0f, transform.localScale.z);
			} 
			else 
			{
				transform.localScale = new Vector3 (transform.localScale.x, 1.0f, transform.localScale.z);
			}
			break;
		case ATYPE.APPEA_DEAD_EFFECT_A:
			transform.localScale = new Vector3 (0.25f, 0.25f, 0.25f);
			break;
		}
		
		yield return new WaitForSeconds(dtime);
		// A start of the same type made during the delay is replaced too.
		m_AnimePtList.RemoveAll(dd => dd.m_Type == atype);

		switch (atype) 
		{
		case ATYPE.FADE:
			// A 1/60 s wait with 120 steps bounds a fade at about two seconds; scales and the two
			// effects get 30 steps, about half a second.
			a_data = new AnimePtData(atype,progress,end_progress,1.0f/(float)fps,120);
			a_data.m_Status = ASTATUS.PLAY;
			m_AnimePtList.Add(a_data);
			break;
		case ATYPE.SCALING_CX:
		case ATYPE.SCALING_CY:
			a_data = new AnimePtData(atype,progress,end_progress,1.0f/(float)fps,30);
			a_data.m_Status = ASTATUS.PLAY;
			m_AnimePtList.Add(a_data);
			break;
		case ATYPE.APPEA_DEAD_EFFECT_A:
			a_data = new AnimePtData(atype,progress,end_progress,1.0f/(float)fps,30);
			a_data.m_Status = ASTATUS.PLAY;
			m_AnimePtList.Add(a_data);
			break;
		case ATYPE.DEAD_EFFECT_A:
			a_data = new AnimePtData(atype,progress,end_progress,1.0f/(float)fps,30);
			a_data.m_Status = ASTATUS.PLAY;
			m_AnimePtList.Add(a_data);
			break;
		case ATYPE.TEXCHANGE:
		default:
			// Frame flipping, and any unlisted type including NULL, steps every m_ImageAnimeTim
			// seconds (0.2 by default) over the pool's frame count.
			if (m_ImageType == IMAGEFTYPE.SPRITE)
				a_data = new AnimePtData(atype, progress, end_progress, m_ImageAnimeTim, m_PoolTexture.GetSpriteFrmMax(m_SpriteType));
			else
				a_data = new AnimePtData(atype, progress, end_progress, m_ImageAnimeTim, m_PoolTexture.GetTexFrmMax(m_TexType));
			a_data.m_Status = ASTATUS.PLAY;
			m_AnimePtList.Add(a_data);
			break;
		}
	}
	
	/*-----------------------------------------------*/
	public bool DoAnime()
	{
		// True while any record is in PLAY; ended records and starts still in their delay do not
		// count.
		if (m_AnimePtList == null) {
			return false;
		}

		foreach (AnimePtData pData in m_AnimePtList) 
		{
			if (pData.m_Status == ASTATUS.PLAY) 
			{
				return true;
			}
		}

		return false;
	}
	
	/*-----------------------------------------------*/
	public void ChangeAnimationSpeed(ATYPE atype, float time)
	{
		// Only records already in the list change; a start still in its delay gets the default
		// wait.
		if (m_AnimePtList != null) 
		{
			foreach (AnimePtData pData in m_AnimePtList) 
			{
				if (atype != pData.m_Type) {
					continue;
				}
				pData.m_Wait = time;
			}
		}
	}

	/*-----------------------------------------------*/
	public static List<AnimCharaCtrl> GetAnimeListData() {
		return targets;
	}

	/* --------------------------------------  */
	private Behaviour[]			pauseBehavs;
	private Rigidbody[]			rgBodies;
	private Vector3[]			rgBodyVels;
	private Vector3[]			rgBodyAVels;
	private Rigidbody2D[]		rg2dBodies;
	private Vector2[]			rg2dBodyVels;
	private float[]				rg2dBodyAVels;
	/// <summary>
	/// A second pause before a resume returns early, keeping the first pause's saved state.
	/// </summary>
	private void OnPause() 
	{
		if (pauseBehavs != null)
			return;

		// Only enabled behaviours are captured, this component included, so its Update stops and
		// resume re-enables just these, leaving ones already off disabled.
		pauseBehavs = System.Array.FindAll(
			GetComponentsInChildren<Behaviour>(),
			obj => obj.enabled
			);
		foreach (Behaviour b in pauseBehavs)
			b.enabled = false;
		
		// Sleeping bodies are skipped; awake ones save linear and angular velocity by index before
		// sleeping.
		rgBodies = System.Array.FindAll(
			GetComponentsInChildren<Rigidbody>(),
			obj => !obj.IsSleeping()
			);
		rgBodyVels = new Vector3[rgBodies.Length];
		rgBodyAVels = new Vector3[rgBodies.Length];
		for (int i = 0; i < rgBodies.Length; i++) {
			rgBodyVels[i] = rgBodies[i].velocity;
			rgBodyAVels[i] = rgBodies[i].angularVelocity;
			rgBodies[i].Sleep();
		}
		
		rg2dBodies = System.Array.FindAll(
			GetComponentsInChildren<Rigidbody2D>(),
			obj => !obj.IsSleeping()
			);
		rg2dBodyVels = new Vector2[rg2dBodies.Length];
		rg2dBodyAVels = new float[rg2dBodies.Length];
		for (int i = 0; i < rg2dBodies.Length; i++) {
			rg2dBodyVels[i] = rg2dBodies[i].velocity;
			rg2dBodyAVels[i] = rg2dBodies[i].angularVelocity;
			rg2dBodies[i].Sleep();
		}
	}

	private void OnResume() {
		if (pauseBehavs == null)
			return;
		// Entries destroyed while paused are skipped; kinematic bodies wake without velocities
		// being restored.
		foreach (Behaviour b in pauseBehavs) {
			if (b == null)
				continue;
			b.enabled = true;
		}
		for (int i = 0; i < rgBodies.Length; i++) {
			if (rgBodies[i] == null) {
				Debug.Log("" + rgBodies[i] + " " + rgBodyVels[i] + " " + rgBodyAVels[i]);
				continue;
			}
			rgBodies[i].WakeUp();
			if (rgBodies[i].isKinematic)
				continue;
			rgBodies[i].velocity = rgBodyVels[i];
			rgBodies[i].angularVelocity = rgBodyAVels[i];
		}
		for (int i = 0; i < rg2dBodies.Length; i++) {
			if (rg2dBodies[i] == null)
				continue;
			rg2dBodies[i].WakeUp();
			if (rg2dBodies[i].isKinematic)
				continue;
			rg2dBodies[i].velocity = rg2dBodyVels[i];
			rg2dBodies[i].angularVelocity = rg2dBodyAVels[i];
		}
		// Clearing lets the next pause capture a fresh set.
		pauseBehavs = null;
		rgBodies = null;
		rgBodyVels = null;
		rgBodyAVels = null;
		rg2dBodies = null;
		rg2dBodyVels = null;
		rg2dBodyAVels = null;
	}

	/// <summary>
	/// Destroyed instances left in the list fail the bool check and are skipped.
	/// </summary>
	public static void Pause() {
		foreach (AnimCharaCtrl target in targets) {
			if (target)
				target.OnPause();
		}
	}

	public static void Resume() {
		foreach (AnimCharaCtrl target in targets) {
			if (target)
				target.OnResume();
		}
	}
}
