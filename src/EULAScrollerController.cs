/*
 * Feeds an EnhancedScroller with 23 pages of agreement text, one cell per page. loadData builds
 * the page list once from text keys and registers this object as the scroller's delegate. The
 * scroller then calls GetNumberOfCells, GetCellViewSize and GetCellView, and GetCellView picks a
 * per-page prefab and fills its text fields from the matching ScrollerData. changePage moves
 * between pages by jumping the scroller to a data index, and other code reaches the controller
 * through the static instance set in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using EnhancedUI.EnhancedScroller;

public class EULAScrollerController : MonoBehaviour,IEnhancedScrollerDelegate {
	/// <summary>
	/// Set in Start, so it holds nothing usable until this component's Start has run.
	/// </summary>
	public static EULAScrollerController _sharedInstantace;

	public EnhancedScroller myScroller;

	/// <summary>
	/// Each page index has its own prefab field; GetCellView uses the plain fields for indices 0 to
	/// 15 and the _andr fields for 16 to 22.
	/// </summary>
	public EULACellView1 _cellPrefab_1;
	public EULACellView2 _cellPrefab_2;
	public EULACellView3 _cellPrefab_3;
	public EULACellView4 _cellPrefab_4;
	public EULACellView5 _cellPrefab_5;
	public EULACellView6 _cellPrefab_6;
	public EULACellView7 _cellPrefab_7;
	public EULACellView8 _cellPrefab_8;
	public EULACellView9 _cellPrefab_9;
	public EULACellView10 _cellPrefab_10;
	public EULACellView11 _cellPrefab_11;
	public EULACellView12 _cellPrefab_12;
	public EULACellView13 _cellPrefab_13;
	public EULACellView14 _cellPrefab_14;
	public EULACellView15 _cellPrefab_15;
	public EULACellView16 _cellPrefab_16;
	public EULACellView17 _cellPrefab_17;
	public EULACellView17 _cellPrefab_17_andr;
	public EULACellView18 _cellPrefab_18;
	public EULACellView19 _cellPrefab_19;
	public EULACellView19 _cellPrefab_18_andr;
	public EULACellView20 _cellPrefab_20;
	public EULACellView20 _cellPrefab_19_andr;
	public EULACellView21 _cellPrefab_21;
	public EULACellView21 _cellPrefab_20_andr;
	public EULACellView22 _cellPrefab_22;
	public EULACellView22 _cellPrefab_21_andr;
	public EULACellView23 _cellPrefab_23;
	public EULACellView23 _cellPrefab_22_andr;
	public EULACellView24 _cellPrefab_24;
	public EULACellView24 _cellPrefab_23_andr;
	private List<ScrollerData> _data;
	/// <summary>
	/// True until the first loadData call; later calls only reload the scroller.
	/// </summary>
	private bool _loadData = true;
	/// <summary>
	/// Number of text strings on each page, one entry per page; it needs at least _maxPages entries
	/// because loadData reads textCount[i-1] for i up to _maxPages.
	/// </summary>
	private int[] textCount = new int[]{ 8, 5, 3, 5, 3, 2, 4, 3, 5, 5, 8, 8, 7, 3, 7, 5, 4, 5, 4, 3, 5, 6, 5 };
	/// <summary>
	/// Serves as both the cell count and the loop bound in loadData, so it must match the number of
	/// entries added to _data.
	/// </summary>
	private int _maxPages = 23;

	// Use this for initialization of sharedInstance
	void Start () {
		_sharedInstantace = this;
	}
	public void loadData()
	{
		// The page list and delegate are set up only on the first call; later calls reuse _data
		// and just call ReloadData.
		if (_loadData) {
			_loadData = false;
			// create some data
			_data = new List<ScrollerData> ();
			ScrollerData di = null;
			int totalTexts = 0;
			int cTextID = 0;
			// Pages are numbered from 1 in the keys, so page i reads its count from
			// textCount[i-1]; page 1 gets 8 strings with keys eula_1_1_andr to eula_1_8_andr.
			for (int i = 1; i <= _maxPages; i++) {
				totalTexts=textCount[i-1];
				di = new ScrollerData(totalTexts);
				for(int j=0;j<totalTexts;j++){
					cTextID=j+1;
					di._textToDisplay[j] = Main.getInstnace().getText("eula_"+i.ToString()+"_"+cTextID.ToString()+"_andr");
				}
				_data.Add (di);
			}
			// The delegate is assigned after _data is filled, so the scroller's callbacks into
			// this object find the page list ready.
			myScroller.Delegate = this;
			myScroller.ReloadData (0.0f);
		} else {
			myScroller.ReloadData (0.0f);
		}
	}

	/// <summary>
	/// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
	/// </summary>
	/// <param name="scroller">The scroller requesting the data size</param>
	/// <returns>The number of cells</returns>
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		// Every page gets a cell, so valid data indices run from 0 to _maxPages - 1.
		return _maxPages;
	}

	/// <summary>
	/// This tells the scroller what the size of a given cell will be. Cells can be any size and do not have
	/// to be uniform. For vertical scrollers the cell size will be the height. For horizontal scrollers the
	/// cell size will be the width.
	/// </summary>
	/// <param name="scroller">The scroller requesting the cell size</param>
	/// <param name="dataIndex">The index of the data that the scroller is requesting</param>
	/// <returns>The size of the cell</returns>
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Every page cell uses the same fixed size along the scroller's scroll axis.
		return 1450.0f;
	}

	/// <summary>
	/// Gets the cell to be displayed. You can have numerous cell types, allowing variable cell sizes
	/// </summary>
	/// <param name="scroller">The scroller requesting the cell</param>
	/// <param name="dataIndex">The index of the data that the scroller is requesting</param>
	/// <returns>The cell for the scroller to use</returns>
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		// Chooses the prefab by page index and fills it with that page's strings; each cast
		// matches the prefab's type, and an index with no branch returns null.
		if (dataIndex == 0) {
			EULACellView1 cellView = scroller.GetCellView (_cellPrefab_1) as EULACellView1;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 1) {
			EULACellView2 cellView = scroller.GetCellView (_cellPrefab_2) as EULACellView2;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 2) {
			EULACellView3 cellView = scroller.GetCellView (_cellPrefab_3) as EULACellView3;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 3) {
			EULACellView4 cellView = scroller.GetCellView (_cellPrefab_4) as EULACellView4;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 4) {
			EULACellView5 cellView = scroller.GetCellView (_cellPrefab_5) as EULACellView5;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 5) {
			EULACellView6 cellView = scroller.GetCellView (_cellPrefab_6) as EULACellView6;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 6) {
			EULACellView7 cellView = scroller.GetCellView (_cellPrefab_7) as EULACellView7;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 7) {
			EULACellView8 cellView = scroller.GetCellView (_cellPrefab_8) as EULACellView8;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 8) {
			EULACellView9 cellView = scroller.GetCellView (_cellPrefab_9) as EULACellView9;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 9) {
			EULACellView10 cellView = scroller.GetCellView (_cellPrefab_10) as EULACellView10;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 10) {
			EULACellView11 cellView = scroller.GetCellView (_cellPrefab_11) as EULACellView11;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 11) {
			EULACellView12 cellView = scroller.GetCellView (_cellPrefab_12) as EULACellView12;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 12) {
			EULACellView13 cellView = scroller.GetCellView (_cellPrefab_13) as EULACellView13;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 13) {
			EULACellView14 cellView = scroller.GetCellView (_cellPrefab_14) as EULACellView14;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 14) {
			EULACellView15 cellView = scroller.GetCellView (_cellPrefab_15) as EULACellView15;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 15) {
			EULACellView16 cellView = scroller.GetCellView (_cellPrefab_16) as EULACellView16;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		} else if (dataIndex == 16) {
			// Page index 16 and later take the _andr prefab fields.
			EULACellView17 cellView = scroller.GetCellView (_cellPrefab_17_andr) as EULACellView17;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		}else if (dataIndex == 17) {
			// From here the cell view class numbers skip 18, so index 17 uses EULACellView19 and
			// index 22 uses EULACellView24.
			EULACellView19 cellView = scroller.GetCellView (_cellPrefab_18_andr) as EULACellView19;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		}else if (dataIndex == 18) {
			EULACellView20 cellView = scroller.GetCellView (_cellPrefab_19_andr) as EULACellView20;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		}else if (dataIndex == 19) {
			EULACellView21 cellView = scroller.GetCellView (_cellPrefab_20_andr) as EULACellView21;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		}else if (dataIndex == 20) {
			EULACellView22 cellView = scroller.GetCellView (_cellPrefab_21_andr) as EULACellView22;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		}else if (dataIndex == 21) {
			EULACellView23 cellView = scroller.GetCellView (_cellPrefab_22_andr) as EULACellView23;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		}else if (dataIndex == 22) {
			EULACellView24 cellView = scroller.GetCellView (_cellPrefab_23_andr) as EULACellView24;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		}else if (dataIndex == 23) {
			EULACellView24 cellView = scroller.GetCellView (_cellPrefab_24) as EULACellView24;
			cellView.SetData (_data [dataIndex]);
			return cellView;
		}
		return null;
	}
	/// <summary>
	/// id 0 jumps to the first page, 1 to the previous page and 2 to the next, relative to
	/// StartDataIndex; any other id does nothing.
	/// </summary>
	public void changePage(int id){
		switch (id) {
		case 0:
			myScroller.JumpToDataIndex (0, 0.0f, 0.0f, false);
			break;
		case 1:
			// Stops at page 0 so the target index never goes negative.
			if (myScroller.StartDataIndex != 0) {
				myScroller.JumpToDataIndex (myScroller.StartDataIndex - 1, 0.0f, 0.0f, false);
			}
			break;
		case 2:
			// With 23 pages the last index is 22, so at StartDataIndex 22 the check 22 < 22 fails
			// and no jump happens.
			if (myScroller.StartDataIndex < _maxPages-1) {
				myScroller.JumpToDataIndex (myScroller.StartDataIndex + 1, 0.0f, 0.0f, false);
			} 
			break;
		}
	}
}
/// <summary>
/// Holds one page's strings; loadData creates one per page with the array sized to that page's text
/// count.
/// </summary>
public class ScrollerData
{
	public string[] _textToDisplay;

	/// <summary>
	/// Leaves _textToDisplay unset; loadData uses the sized constructor instead.
	/// </summary>
	public ScrollerData ()
	{
	}
	/// <summary>
	/// Creates count empty slots that loadData fills by index.
	/// </summary>
	public ScrollerData(int count){
		_textToDisplay = new string[count];
	}
}
