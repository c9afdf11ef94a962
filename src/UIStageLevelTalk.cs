using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby bubble over a locked stage group: what unlocks it (characters to collect, the shop
/// items to buy).
/// </summary>
public class UIStageLevelTalk : MonoBehaviour
{
	public Text textDest;

	/// <summary>
	/// _group is the stage group (2 to 4); its rule is Define's record _group - 2.
	/// </summary>
	public void Open( int _group )
	{
		StageGroupOpenCheck check = XcSingleton<Define>.Instance.GetStageGroupOpenCheck( _group - 2 );
		if( null == check )
		{
			Close();
			return;
		}

		if( null != textDest )
			textDest.text = string.Format( XcSingleton<TableMgr>.Instance.stringTable.GetText( 130 ), check.collectCharCount );

		gameObject.SetActive( true );
	}

	public void Close()
	{
		gameObject.SetActive( false );
	}
}
