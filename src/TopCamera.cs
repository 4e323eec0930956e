/*
 * Spawns screen effects for a camera that draws on the "Top" layer: particles from
 * ParticleSystemMgr, flying coin prefabs, and floating "+N" labels. Points given in NGUI space are
 * mapped to screen coordinates by NGUICamera, then back to world coordinates by curCamera, so
 * effects line up with UI elements. Start must run before any method that uses those two cameras.
 * The click, rage and scorpion particles are kept in fields and reused while active. The floating
 * labels destroy themselves through DestroyAddNum when their TweenAlpha finishes.
 */
using UnityEngine;

public class TopCamera : MonoBehaviour
{
	/// <summary>
	/// Cached singleton; GetInstance refills it with FindObjectOfType whenever it is null or the
	/// component has been destroyed.
	/// </summary>
	static TopCamera instance;
	
	public Camera NGUICamera;
	public Camera curCamera;
	
	/// <summary>
	/// The most recent DiamondFly_TC made by InstanceDiamond; DiamondFly writes the energy total
	/// onto this one coin only.
	/// </summary>
	DiamondFly_TC lastDiamond;
	
	public UnityEngine.GameObject ScorpionParticle;//暴怒

	GameObject KuangbaoScreenParticle;
	GameObject ClickParticle;//点击

	/// <summary>
	/// When true, ShowAddNum and ShowUiAddGem stop before building labels for users other than
	/// GameMgr.userID.
	/// </summary>
	bool bOnlySelf;

	public static TopCamera GetInstance()
	{
		// Unity's overloaded bool check treats a destroyed component as false, so a stale
		// reference is replaced too.
		if(!instance)
		{
			instance = (TopCamera)FindObjectOfType(typeof(TopCamera));
		}
		return instance;
	}
	
	void Start()
	{
		// If several cameras are on the "NGUI" layer, the last one enumerated wins; if none is,
		// NGUICamera keeps its inspector value.
		Camera[] cameras = FindObjectsOfType<Camera>();
		foreach(Camera ca in cameras)
		{
			if(ca.gameObject.layer == LayerMask.NameToLayer("NGUI"))
			{
				NGUICamera = ca;
			}
		}

		curCamera = GetComponent<Camera>();
	}

	public void ShowDuang(Vector3 screenPoint)
	{
		// The click effect is created once and recycled; each call moves it, re-enables it and
		// resets its life to 3 seconds.
		if(ClickParticle == null){
			ClickParticle = ParticleSystemMgr.GetInstance().GenParticleSystem("dianji 1", curCamera.ScreenToWorldPoint(screenPoint), Quaternion.identity, true, 0);
		}
		ClickParticle.transform.position = curCamera.ScreenToWorldPoint(screenPoint);
		ClickParticle.SetActive(true);
		ClickParticle.GetComponentInChildren<ParticleScaling>().life = 3.0f;
		// Stopping before playing restarts the effect from the beginning even if it is still
		// playing.
		ClickParticle.GetComponentInChildren<ParticleSystem>().Stop(true);
		ClickParticle.GetComponentInChildren<ParticleSystem>().Play(true); 
	}

	public void Unlocked(Vector3 worldPos)
	{
		// The NGUI camera's screen z becomes curCamera's view depth, so the unlock effect sits
		// over the UI element.
		Vector3 newPos = curCamera.ScreenToWorldPoint(NGUICamera.WorldToScreenPoint(worldPos));
		GameObject unclockParticle = ParticleSystemMgr.GetInstance().GenParticleSystem("UI_jieshuo", newPos, Quaternion.identity, true, 0);
		GlobalFunctions.SetLayer(unclockParticle, LayerMask.NameToLayer("Top"));
		unclockParticle.GetComponent<ParticleScaling>().life = 3;
	}

	public void ScreenBomb(Vector3 worldPos){
		Vector3 newPos = worldPos;
		GameObject scrbomb = ParticleSystemMgr.GetInstance().GenParticleSystem("jibijz", newPos, Quaternion.identity, true, 0);
		GlobalFunctions.SetLayer(scrbomb, LayerMask.NameToLayer("Top"));
		scrbomb.GetComponent<ParticleScaling>().life = 3;
	}

	public void ScorpionPs(Vector3 worldPos)
	{
		Vector3 newPos = worldPos;

		// Only one scorpion effect exists at a time; while it is active, further calls do nothing.
		if (ScorpionParticle != null && ScorpionParticle.activeSelf)
		{
			return;
		}

		ScorpionParticle = ParticleSystemMgr.GetInstance().GenParticleSystem("banshou", newPos, Quaternion.identity, false, 0);
		GlobalFunctions.SetLayer(ScorpionParticle, LayerMask.NameToLayer("Top"));
	}
	
	/// <summary>
	/// ScorpionPs must have run first; this only shortens the life of the existing effect to 0.01
	/// seconds.
	/// </summary>
	public void StopScorpionPs()
	{
		ScorpionParticle.GetComponent<ParticleScaling>().life = 0.01f;
	}

	public void KuangBaoPs(Vector3 worldPos, float time)
	{
		Vector3 newPos = worldPos;

		// A running rage effect is not recreated; only its life is set to the new time, so
		// repeated calls extend or shorten it.
		if (KuangbaoScreenParticle == null || !KuangbaoScreenParticle.activeSelf)
		{
			KuangbaoScreenParticle = ParticleSystemMgr.GetInstance().GenParticleSystem("kuangbao", newPos, Quaternion.identity, true, 0);
			// Always centred on the viewport, regardless of worldPos.
			KuangbaoScreenParticle.transform.position = curCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
			GlobalFunctions.SetLayer(KuangbaoScreenParticle, LayerMask.NameToLayer("Top"));
		}
		
		KuangbaoScreenParticle.GetComponent<ParticleScaling>().life = time;
	}

    public GameObject BuffParticle(Vector3 worldPos, string psName,float time)
    {
        Vector3 newPos = worldPos;

        GameObject ps = ParticleSystemMgr.GetInstance().GenParticleSystem(psName, newPos, Quaternion.identity, true, 0);
        GlobalFunctions.SetLayer(ps, LayerMask.NameToLayer("Top"));

        ps.GetComponent<ParticleScaling>().life = time;
        return ps;
    }

	public void RankUp(Vector3 nguiPos)
	{
	}

	public void ViolentPs(Vector3 nguiPos)
	{
		Vector3 newPos = curCamera.ScreenToWorldPoint(NGUICamera.WorldToScreenPoint(nguiPos));
		GameObject violentPs = ParticleSystemMgr.GetInstance().GenParticleSystem("kuangbao01", newPos, Quaternion.identity, true, 0);
		GlobalFunctions.SetLayer(violentPs, LayerMask.NameToLayer("Top"));
		
		violentPs.GetComponent<ParticleScaling>().life = 1f;
	}

	public void DiamondFly(int user_id, int energy, Vector3 nguiCurPos, Vector3 nguiFinalPos)
	{
		// Zero or negative energy spawns nothing.
		if(energy <= 0) return ;
		
		Vector3 curPos = curCamera.ScreenToWorldPoint(NGUICamera.WorldToScreenPoint(nguiCurPos));
		
		// Always spawns 20 coins, whatever the energy; the type argument is passed as 1.
		InstanceDiamond(user_id, 20, 1, curPos, curCamera.ScreenToWorldPoint(NGUICamera.WorldToScreenPoint(nguiFinalPos)));

		lastDiamond.allNum = energy;
	}

	void InstanceDiamond(int user_id, int num, int type, Vector3 curPos, Vector3 finalPos)
	{
		GameObject go = null;
		DiamondFly_TC diamond;
		// Each coin starts at curPos and flies toward finalPos; after the loop, lastDiamond is the
		// final coin. If num were 0, lastDiamond would keep its previous coin.
		for(int i = 0; i < num; i++)
		{
			go = Instantiate(ResMgr.GetInstance().Load("Prefabs/Model/Other/jinbi", false), curPos, Quaternion.identity) as GameObject;
			GlobalFunctions.SetLayer(go, LayerMask.NameToLayer("Top"));

			diamond = go.AddComponent<DiamondFly_TC>();
			diamond.user_id = user_id;
			diamond.finalPos = finalPos;

			lastDiamond = diamond;
		}
	}

	public void ShowAddNum(Vector3 worldPos, int num, bool isGem, int user_id){

		// A zero amount returns before any font is loaded; a gem amount returns after loading,
		// with no label shown.
		if(num == 0) return ;

		UIFont gold_font_self = Resources.Load<UIFont>("Prefabs/UI/base/gold_font_self");
		UIFont gold_font = Resources.Load<UIFont>("Prefabs/UI/base/gold_font");

		if(isGem) return ;

		GameObject numBg = UIMgr.LoadUI(UIMgr.UiGoldImgnum, true, false);
		string str = num.ToString();
		UILabel numLabel = numBg.GetComponent<UILabel>();
		numLabel.text = "+" + str;
		if(user_id == GameMgr.userID)
		{
			numLabel.bitmapFont = gold_font_self;
		}
		else
		{
			numLabel.bitmapFont = gold_font;
		}
		numLabel.color = Color.white;

		// Clamps the label into the central two-thirds of the screen; for a width of 1200, x is
		// held in [200, 1000], so x = 50 becomes 200.
		int screenWidth = Screen.width, screenHeight = Screen.height;
		int i;
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(worldPos);

		if(screenPoint.x < screenWidth / 6f){
			screenPoint.x = screenWidth / 6f;
		}else if(screenPoint.x > screenWidth * 5 / 6f){
			screenPoint.x = screenWidth * 5 / 6f;
		}
		
		if(screenPoint.y < screenHeight / 6f){
			screenPoint.y = screenHeight / 6f;
		}else if(screenPoint.y > screenHeight * 5 / 6f){
			screenPoint.y = screenHeight * 5 / 6f;
		}

		Vector3 uiPos = NGUICamera.ScreenToWorldPoint(screenPoint);
		// Zero z keeps the label on the NGUI plane.
		uiPos.z = 0;
		numBg.transform.position = uiPos;

		// The callback is bound by method name, with the label as its argument, so the label is
		// destroyed when its fade ends.
		EventDelegate tmp = new EventDelegate(this, "DestroyAddNum");
		tmp.parameters[0] = new EventDelegate.Parameter(numBg, "gameObject");
		numBg.GetComponent<TweenAlpha>().onFinished.Add(tmp);

		// The first label rises 150 local units over one second.
		TweenPosition.Begin(numBg, 1.0f, new Vector3(numBg.transform.localPosition.x, 
		                                             numBg.transform.localPosition.y + 150, 0));

		// The second label, on the player's gold layer, appears only while an Endless_UI instance
		// exists.
		if(!Core.MonSingleton<Endless_UI>.Inst) return ;

		// Stays -1 if the other user is not listed; it is still mirrored and looked up, and an
		// absent layer ends the method.
		int goldLayerID = -1;
		if(user_id == GameMgr.userID)
		{
			goldLayerID = Core.Singleton<GlobalClient>.Inst.posID;
		}
		else
		{
			if(bOnlySelf) return ;
			foreach(OtherUserInfo other_user in Core.Singleton<GlobalClient>.Inst.otherUserInfos)
			{
				if(other_user.user_id == user_id)
				{
					goldLayerID = other_user.pos_id;
					break;
				}
			}
		}
		//进入对应阵营层
		goldLayerID = Core.Singleton<GlobalClient>.Inst.GetMirrorPos(goldLayerID);

		GameObject goldLayer = null;
		Core.MonSingleton<Endless_UI>.Inst.AddGoldLayerDic.TryGetValue(goldLayerID, out goldLayer);
		if(goldLayer == null)
		{
			return ;
		}

		GameObject txtBg = UIMgr.LoadUI(UIMgr.UiGoldImgnum, true, false);
		UILabel label = txtBg.GetComponent<UILabel>();
		label.text = "+" + num;
		if(user_id == GameMgr.userID)
		{
			label.bitmapFont = gold_font_self;
		}
		else
		{
			label.bitmapFont = gold_font;
		}
		label.color = Color.white;

		// Parented at the layer's origin and shrunk to 0.32, matching the start scale of the tween
		// below.
		txtBg.transform.parent = goldLayer.transform;
		txtBg.transform.localPosition = Vector3.zero;
		txtBg.transform.localScale = new Vector3(0.32f, 0.32f, 1);

		tmp = new EventDelegate(this, "DestroyAddNum");
		tmp.parameters[0] = new EventDelegate.Parameter(txtBg, "gameObject");
		txtBg.GetComponent<TweenAlpha>().onFinished.Add(tmp);

		TweenScale anim;//动态效果
		// Only the first TweenScale is set to grow from 0.32 to 0.5; any others are disabled so
		// they cannot fight over the scale.
		TweenScale[] _Anims = txtBg.GetComponents<TweenScale>();
		bool animSet = false;
		for (i = 0; i < _Anims.Length; i++)
		{
			anim = _Anims[i];
			if (animSet)
			{
				anim.enabled = false;
			}
			else
			{
				anim.delay = 0;
				anim.from = new Vector3(0.32f, 0.32f, 1);
				anim.to = new Vector3(0.5f, 0.5f, 1);
				animSet = true;
			}
		}

		// This label rises 50 local units, less than the first label's 150.
		TweenPosition.Begin(txtBg, 1.0f, new Vector3(txtBg.transform.localPosition.x, 
		                                             txtBg.transform.localPosition.y + 50, 0));
	}

	/// <summary>
	/// Uses the same layer lookup as the second half of ShowAddNum, but every user gets the plain
	/// font, a green label and the gem icon.
	/// </summary>
	public void ShowUiAddGem(int num, int user_id){

		UIFont gold_font = Resources.Load<UIFont>("Prefabs/UI/base/gold_font");
		
		if(!Core.MonSingleton<Endless_UI>.Inst) return ;

		int i;
		int goldLayerID = -1;
		if(user_id == GameMgr.userID)
		{
			goldLayerID = Core.Singleton<GlobalClient>.Inst.posID;
		}
		else
		{
			if(bOnlySelf) return ;
			foreach(OtherUserInfo other_user in Core.Singleton<GlobalClient>.Inst.otherUserInfos)
			{
				if(other_user.user_id == user_id)
				{
					goldLayerID = other_user.pos_id;
					break;
				}
			}
		}
		//进入对应阵营层
		goldLayerID = Core.Singleton<GlobalClient>.Inst.GetMirrorPos(goldLayerID);
		
		GameObject goldLayer = null;
		Core.MonSingleton<Endless_UI>.Inst.AddGoldLayerDic.TryGetValue(goldLayerID, out goldLayer);
		if(goldLayer == null)
		{
			return;
		}
		
		GameObject txtBg = UIMgr.LoadUI(UIMgr.UiGoldImgnum, true, false);

		// The icon is optional; the label still shows if the child is missing.
		Transform icon = txtBg.transform.Find("GemIcon");
		if(icon != null) {
			icon.gameObject.SetActive(true);
		}
		
		UILabel label = txtBg.GetComponent<UILabel>();
		label.text = "+" + num;
		label.bitmapFont = gold_font;
		label.color = new Color(0.29f, 1f, 0.07f, 1f);

		txtBg.transform.parent = goldLayer.transform;
		txtBg.transform.localPosition = Vector3.zero;
		txtBg.transform.localScale = new Vector3(0.32f, 0.32f, 1);

		//动画结束时的回调
		EventDelegate tmp = new EventDelegate(this, "DestroyAddNum");
		tmp.parameters[0] = new EventDelegate.Parameter(txtBg, "gameObject");
		txtBg.GetComponent<TweenAlpha>().onFinished.Add(tmp);

		//逐渐增大缩小
		TweenScale[] _Anims = txtBg.GetComponents<TweenScale>();
		bool animSet = false;
		for (i = 0; i < _Anims.Length; i++)
		{
			TweenScale anim = _Anims[i];
			if (animSet)
			{
				anim.enabled = false;
			}
			else
			{
				anim.delay = 0;
				anim.from = new Vector3(0.32f, 0.32f, 1);
				anim.to = new Vector3(0.5f, 0.5f, 1);
				animSet = true;
			}
		}

		TweenPosition.Begin(txtBg, 1.0f, new Vector3(txtBg.transform.localPosition.x, 
		                                             txtBg.transform.localPosition.y + 50, 0));
	}

	/// <summary>
	/// Private, but reached by name through the EventDelegate callbacks registered above.
	/// </summary>
	void DestroyAddNum(GameObject go)
	{
		Destroy(go);
	}
}
