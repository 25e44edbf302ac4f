/*
 * Base class for game units, built on AnimCharaCtrl. It records a unit's type, kind and motion,
 * and skips updates during pause. On each unpaused fixed step it runs the deletion check and then
 * the subclass hook UnitProp. Deletion takes two steps: a reserve flag, then the delete flag and
 * DestroyObject. GetActiveFg turns false as soon as the reserve flag is set.
 */
using UnityEngine;

//ユニットの仮想クラス（元のクラス）
public class UnitCtrl : AnimCharaCtrl
{
	public string m_TypeLabel;
    
	
	public UNITTYPE	m_UnitType;
	public UNITKIND	m_UnitKind = UNITKIND.NULL;

	public MOTIONTYPE	m_MotionType = MOTIONTYPE.WAIT;

	public bool	m_InitFg;

	public bool m_DeleteFg;
	public bool m_DeleteReserveFg;

    public bool	m_MoveAtFg;

	public CUnitChangeParamData m_ChangePram = new CUnitChangeParamData(); 


    #region Unit Function
	public bool GetActiveFg()
    {
		if(m_DeleteReserveFg || m_DeleteFg){
			return false;
		}
		
		return true;
    }
	
	
	public bool GetDeleteFg()
    {
		return m_DeleteFg;
    }
	public void SetDeleteFg(bool fg){
		m_DeleteFg = fg;
	}
	
    #endregion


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

        GameUnitProp();
    }

    #endregion


	public virtual void UnitProp()
    {

    }
	
	private void GameUnitProp()
    {
		if(GetDeleteFg()){
			return;
		}

		// A unit that falls below y = -100 is only reserved in that step. The next step sets
		// m_DeleteFg and destroys the object, and later steps return early. UnitProp still runs in
		// both of those steps.
		if(m_DeleteReserveFg){
            SetDeleteFg(true);
            DestroyObject(gameObject);
        }else{
			if(transform.position.y < -100.0f){
				m_DeleteReserveFg = true;
			}
        }
		
		
		UnitProp();
		
	}
	
	

	public virtual void UnitSetUp(UNITTYPE type, UNITKIND kind){
		UnitSetUp(type, kind, false);
	}

	public virtual void UnitSetUp(UNITTYPE type, UNITKIND kind, bool init_fg){
		m_UnitType = type;
		m_UnitKind = kind;
		m_InitFg = true; //初めて初期化した

	}


	public virtual void	ChangeMotion(MOTIONTYPE motion){
		m_MotionType = motion;
	}


	public virtual void	DoDead(){
        //コリジョンがあるか
		Collider[] col = this.GetComponentsInChildren<Collider>(true);

        //死んだらコリジョンはオフに
		foreach( Collider c in col ){
			c.enabled = false;
		}
		
	}
	
	

}
