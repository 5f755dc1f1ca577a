/// <summary>
/// A view that rebuilds its content on demand; UIGlobal marks every one of them after a reset.
/// </summary>
public interface IRefreshable
{
	bool RefreshContent();

	void SetNeedRefresh();
}
