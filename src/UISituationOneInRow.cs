/*
 * Uses SituationsGameOneInRowService as its game service, resolved once and cached in _egs.
 */
using UnityEngine;

public class UISituationOneInRow : UIEmotionOneInRow
{
    override protected IEmotionsGameService _GetEmotionsGameService()    {
		if (_egs != null)
		{
			return _egs;
		}
		_egs = Injector.Resolve<SituationsGameOneInRowService>();
		return _egs;
    }
}
