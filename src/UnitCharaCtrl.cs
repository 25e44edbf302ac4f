/*
 * Character unit built on UnitCtrl. Update and FixedUpdate are skipped while GameData.IsPause() is
 * true. Setup puts the unit in the WAIT motion and starts a looping texture-change animation, and
 * death disables colliders before an effect that ends in DISAPPEAR. ChangeMotion picks the sprite
 * set for HAMU units, UnitProp runs on every unpaused fixed step through the base class, and
 * HitTest probes nearby objects with short raycasts.
 */
using UnityEngine;


public class UnitCharaCtrl : UnitCtrl
{

    private bool m_StopFg;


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

    /// <summary>
    /// 当たり判定で衝突を検知した時に実行
    /// </summary>
	private void OnCollisionEnter(Collision other)
    {
        
    }

    /// <summary>
    /// 当たり判定で非衝突を検知した時に実行
    /// </summary>
	private void OnCollisionExit(Collision other)
    {
    }

    /// <summary>
    /// 当たり判定で衝突している時に実行
    /// </summary>
	private void OnCollisionStay(Collision other)
    {
        
    }
    #endregion


	public void ClickEvent(){
		Debug.Log("ClickEvent()");
	}



	#region 固有振る舞い
	/// <summary>
	/// Called from UnitCtrl on each unpaused fixed step. Unless the unit is stopped, CHARA,
	/// CHARA_ENEMY and GIMMICK units have m_MoveAtFg cleared again; other types and stopped units
	/// keep its value.
	/// </summary>
	public override void UnitProp(){
		if(!m_StopFg){
			if(
				m_UnitType == UNITTYPE.CHARA
				||m_UnitType == UNITTYPE.CHARA_ENEMY
				||m_UnitType == UNITTYPE.GIMMICK
			){
				m_MoveAtFg = false;
    		}
        }
    }
	
	/// <summary>
	/// fg picks the probe: 0 and 1 cast straight down from 5 units left or 4.8 units right of the
	/// unit, 2 casts up-right, and 3 casts right. 4 casts right from 4 units lower with length 6,
	/// and any other value casts down from the unit's own position.
	/// </summary>
	private bool HitTest(int fg){
		
		//ヒット判定
		RaycastHit hit;
		hit = new RaycastHit();
		
		
		//プレイヤーの位置
		Vector3 YPos = transform.position;
		
		//方向
		Vector3 CarVec = new Vector3(0.0f, -10.0f, 0.0f);
		
		//当たり判定の長さを格納する変数
		float hitBaseLength = 5.0f;
		
		//位置調整
		if(fg == 0){
			YPos.x -= 5f;
		}else if(fg == 1){
			YPos.x += 4.8f;
		}else if(fg == 2){
			hitBaseLength = 5.0f;
			CarVec = new Vector3(1.0f, 1.0f, 0.0f);
		}else if(fg == 3){
			hitBaseLength = 5.0f;
			CarVec = new Vector3(1.0f, 0.0f, 0.0f);
				
		}else if(fg == 4){
			hitBaseLength = 6.0f;
			YPos.y -= 4.0f;
			CarVec = new Vector3(1.0f, 0.0f, 0.0f);
		}
		
		
		if (Physics.Raycast(YPos, CarVec, out hit, hitBaseLength))
		{
			//何かに当たった
			if(fg == 0 || fg == 1){
				// For 0 and 1, only a UnitCharaCtrl of type CHARA, CHARA_ENEMY, GIMMICK or BLOCK
				// counts; any other hit returns false.
				UnitCharaCtrl UnitCtrlData = hit.transform.gameObject.GetComponent<UnitCharaCtrl>();
				
				if(UnitCtrlData){
					if(
						UnitCtrlData.m_UnitType == UNITTYPE.CHARA
						|| UnitCtrlData.m_UnitType == UNITTYPE.CHARA_ENEMY
						|| UnitCtrlData.m_UnitType == UNITTYPE.GIMMICK
						|| UnitCtrlData.m_UnitType == UNITTYPE.BLOCK
					){
						return true;
					}
				}
				
				return false;
			}else if(fg >= 2){
				UnitCtrl UnitCtrlData = hit.transform.gameObject.GetComponent<UnitCtrl>();
				
				if(UnitCtrlData){
					if(UnitCtrlData.m_UnitType == UNITTYPE.CHARA){
						return true;
					}else{
						// A non-character unit counts when its kind's parameters mark it as a
						// block, a hit gimmick, or a slope with m_ReverseFg set.
						CUnitParamData dd = GameParameter.GetUnitParamData(UnitCtrlData.m_UnitKind);
						if(
							dd.m_PrefabType == PREFABTYPE.BLOCK
							|| dd.m_PrefabType == PREFABTYPE.GIMIC_HIT
							|| (dd.m_PrefabType == PREFABTYPE.BLOCK_SLOOP && dd.m_ReverseFg)
						){
							return true;
						}
					}
				}
				
				return false;
			}
			
			// Reached only for a negative fg, where any hit counts.
			return true;
		}
		
		return false;
	}
	

	public override void UnitSetUp(UNITTYPE type, UNITKIND kind){
		UnitSetUp(type, kind, false);
	}

	public override void UnitSetUp(UNITTYPE type, UNITKIND kind, bool init_fg){
		base.UnitSetUp( type, kind, init_fg);
		
        ChangeMotion(MOTIONTYPE.WAIT);

		//標準はテクスチャ切り替えを行う
        AnimeStartRand(AnimCharaCtrl.ATYPE.TEXCHANGE, AnimCharaCtrl.PROGRESS.NULL, AnimCharaCtrl.ENDPROGRESS.LOOP);


	}


	public void SetStopFg(bool fg){
        m_StopFg = fg;
    }

	public bool GetStopFg(){
        return m_StopFg;
    }

	public void ChangeMotion(MOTIONTYPE motion){
		base.ChangeMotion(motion);

        // Only HAMU units change sprite type: MOVE selects GU_HAM_RADER_FIND and every other
        // motion selects GU_HAM_RADER_WAIT. Other kinds keep their current m_SpriteType.
        switch(m_UnitKind){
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

	public override void DoDead(){
		base.DoDead();

		// Colliders are already off from base.DoDead; the unit then switches to WAIT before the
		// effect that ends in DISAPPEAR.
		ChangeMotion(MOTIONTYPE.WAIT);

		AnimeStart(AnimCharaCtrl.ATYPE.DEAD_EFFECT_A, AnimCharaCtrl.PROGRESS.NULL, AnimCharaCtrl.ENDPROGRESS.DISAPPEAR, 0.1f);
	}
	#endregion
}
