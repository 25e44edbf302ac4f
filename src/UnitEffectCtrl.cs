/*
 * Effect unit built on UnitCtrl. Setup chooses the starting animation by UNITKIND, ChangeMotion
 * maps the kind to its sprite type, and UnitProp does nothing, so each fixed step runs only the
 * base deletion check. Updates are skipped while GameData.IsPause() is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//エフェクトキャラのユニット
public class UnitEffectCtrl : UnitCtrl
{
    
	#region Unity Function
    /// <summary>
    /// この MonoBehaviour インスタンスが破棄されたときに実行
    /// </summary>
    public override void OnDestroy ()
    {
        base.OnDestroy();
    }


    /// <summary>
    /// スクリプトインスタンスがロードされた時に実行
    /// </summary>
	public override void Awake ()
	{
		base.Awake();
	}

    /// <summary>
    /// Update が初めて呼ばれる前に実行
    /// </summary>
    public override void Start ()
	{
	    base.Start();
    }

    /// <summary>
    /// フレームが更新される度に実行
    /// </summary>
	public override void Update ()
    {
	    if(GameData.IsPause()){
			return;
		}

		base.Update();
	}

    /// <summary>
    /// フレームが更新される度に実行 ただしフレーム間隔は固定
    /// Updateとの違いは、前者がパソコンの処理能力によって呼び出される頻度が多くなる
    /// 後者は呼び出す回数が同じ(パソコンの処理能力が下がって呼び出される回数が少なくなると処理が遅く感じる) 
    /// 
    /// 物理演算系のコードはFixedUpdate
    /// </summary>
	public override void FixedUpdate ()
    {
	    if(GameData.IsPause()){
			return;
		}

        base.FixedUpdate();
    }
    #endregion


    #region 固有振る舞い
	public override void UnitProp(){
	}


	public override void UnitSetUp(UNITTYPE type, UNITKIND kind){
		UnitSetUp(type, kind, false);
	}

	public override void UnitSetUp(UNITTYPE type, UNITKIND kind, bool init_fg){
		base.UnitSetUp( type, kind, init_fg);


		// ChangeMotion runs first in every branch, so m_SpriteType already matches the kind when
		// AnimeStart is called. EF_MAP_CURSOR_AF has no case in ChangeMotion and keeps its
		// previous sprite type.
		switch(m_UnitKind){
		case UNITKIND.EF_TOUCH_POINT:
			ChangeMotion(MOTIONTYPE.WAIT);
			AnimeStart(AnimCharaCtrl.ATYPE.APPEA_DEAD_EFFECT_A, AnimCharaCtrl.PROGRESS.NULL, AnimCharaCtrl.ENDPROGRESS.DISAPPEAR);
			break;
		case UNITKIND.EF_MAP_CURSOR:
			ChangeMotion(MOTIONTYPE.WAIT);
			// The map cursor starts separate X and Y scaling animations that end in WAIT, rather
			// than in DISAPPEAR as the touch point and EF_MAP_CURSOR_AF effects do.
			AnimeStart(AnimCharaCtrl.ATYPE.SCALING_CX, AnimCharaCtrl.PROGRESS.IN, AnimCharaCtrl.ENDPROGRESS.WAIT);
			AnimeStart(AnimCharaCtrl.ATYPE.SCALING_CY, AnimCharaCtrl.PROGRESS.IN, AnimCharaCtrl.ENDPROGRESS.WAIT);

			StartCoroutine(MapCursorSubEffect());
			break;
		case UNITKIND.EF_MAP_CURSOR_AF:
			ChangeMotion(MOTIONTYPE.WAIT);
			AnimeStart(AnimCharaCtrl.ATYPE.APPEA_DEAD_EFFECT_A, AnimCharaCtrl.PROGRESS.IN, AnimCharaCtrl.ENDPROGRESS.DISAPPEAR);
			break;
		default:
        	ChangeMotion(MOTIONTYPE.WAIT);
			AnimeStart(AnimCharaCtrl.ATYPE.TEXCHANGE, AnimCharaCtrl.PROGRESS.NULL, AnimCharaCtrl.ENDPROGRESS.LOOP);
			break;
		}

	}


	public override void ChangeMotion(MOTIONTYPE motion){
		base.ChangeMotion(motion);

		switch(m_UnitKind){
		case UNITKIND.EF_MAP_CURSOR:
			switch(motion){
			case MOTIONTYPE.WAIT:
			default:
				m_SpriteType = PSTYPE.EF_MAP_CURSOR;
				break;
			}
			break;
		case UNITKIND.EF_TOUCH_POINT:
			switch(motion){
			case MOTIONTYPE.WAIT:
			default:
				m_SpriteType = PSTYPE.EF_TOUCH_POINT;
				break;
			}
			break;
        // HAMU maps the same way as in UnitCharaCtrl: MOVE picks the find sprites and any other
        // motion picks the wait sprites.
        case UNITKIND.HAMU:
            switch(motion){
            case MOTIONTYPE.WAIT:
            default:
                m_SpriteType = PSTYPE.GU_HAM_RADER_WAIT;
                break;
            case MOTIONTYPE.MOVE:
                m_SpriteType = PSTYPE.GU_HAM_RADER_FIND;
                break;
            }
            break;
		}

	}

	IEnumerator MapCursorSubEffect(){

		// Waits one frame and ends, adding nothing to the cursor's animations.
		yield return null;
	}

	#endregion
}
