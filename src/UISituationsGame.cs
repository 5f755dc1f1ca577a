/*
 * A situations game screen that runs only the base GameBehavior setup with SituationsGameService
 * on Start and on refresh. Its board setup does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISituationsGame: GameBehavior, IRefreshable {

	// Use this for initialization
	void Start () {
		Initialize ();
	}

	// Update is called once per frame
	void Update () {

	}

	override public void Initialize(bool resetAtemptCount = true){
		base.Initialize (resetAtemptCount);
	}

	protected override void _InitializeBoard(bool resetAttemptCount, EmotionsGameService.GameLevel gl)
	{
	}

	override protected IEmotionsGameService _GetEmotionsGameService() {
		if (_egs != null)
		{
			return _egs;
		}
		_egs = Injector.Resolve<SituationsGameService>();
		return _egs;
	}

	/// <summary>
	/// Re-runs Initialize with the default reset and always returns true.
	/// </summary>
	public bool RefreshContent(){
		this.Initialize ();
		return true;
	}

    public void SetNeedRefresh()
    {
    }
}
