/*
 * Drives a character-builder screen with three wheel-like image scrollers (hair, body, outfit)
 * and, for each, a text filter list that can be swapped in place of it. Start registers this
 * object as the delegate of all six EnhancedScrollers, fills each image scroller from Main's
 * collection and each filter list from Main's attitude names, jumps the wheels to random entries
 * and then hides the panel. Scroll and tween callbacks turn the scroller's visible range into a
 * selected collection index, update the label and attitude fields and play the spin or lock sound.
 * toggleList swaps a wheel for its filter list. A filter tap sets an update flag, and the next
 * toggleList call uses it to jump the wheel to that attitude's group.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using GAF.Core;
using GAF.Assets;
using GAF.GAFProperties;
using System;
 
public class ScrollerController : MonoBehaviour, IEnhancedScrollerDelegate
{
	public PopNSwap _popSwap;

    private SmallList<CellData> _hairData;
    private SmallList<CellData> _bodyData;
	private SmallList<CellData> _outfitData;

	private SmallList<TextCellData> _hairFilterData;
	private SmallList<TextCellData> _bodyFilterData;
	private SmallList<TextCellData> _outfitFilterData;

    public EnhancedScroller _hairScroller;
    public EnhancedScroller _bodyScroller;
    public EnhancedScroller _outfitScroller;
	 
	public EnhancedScroller _hairFilterScroller;
	public EnhancedScroller _bodyFilterScroller;
	public EnhancedScroller _outfitFilterScroller;

    public EnhancedScrollerCellView hairCellPrefab;
    public EnhancedScrollerCellView bodyCellPrefab;
    public EnhancedScrollerCellView outfitCellPrefab;
	 
	public EnhancedScrollerCellView textPrefab;

	public Text _hairFilterText;
	public Text _bodyFilterText;
	public Text _outfitFilterText;

	/// <summary>
	/// Index into Main's mixie collection of the entry each wheel treats as selected. The scroll
	/// and tween handlers set these from the scroller's StartDataIndex.
	/// </summary>
	public int _currentHair = 0;
	public int _currentBody = 0;
	public int _currentOutfit = 0;

	/// <summary>
	/// Indexed 0, 1 and 2 for hair, body and outfit, matching the listId cases of toggleList minus
	/// one.
	/// </summary>
	public Vector3[] _imageScrollerPositions;
	public Vector3[] _filterScrollerPositions;
	public Vector3 _offScreenPosition;

	/// <summary>
	/// _set starts false and becomes true on the first tween start; until then
	/// ImageScrollerTweeningChangedDelegate ignores tween ends.
	/// </summary>
	public bool _randomizing = false;
	public bool _set = false;

	public AudioSource _audio;
	
	public AudioClip _spinningSound;
	public AudioClip _lockSound;

	/// <summary>
	/// Set by a filter tap and cleared by the next toggleList call that brings the wheel back.
	/// Without a tap, toggling back leaves the wheel where it was.
	/// </summary>
	private bool _updateHair = false;
	private bool _updateBody = false;
	private bool _updateOutfit = false;

	/// <summary>
	/// Attitude of the current selection; -1 until a scroll, tween or tap assigns one. A filter tap
	/// stores the tapped filter row index here, not an attitude_id.
	/// </summary>
	protected int _hairAttitude = -1;
	protected int _bodyAttitude = -1;
	protected int _outfitAttitude = -1;

	protected int _previousHairAttitude = -1;
	protected int _previousBodyAttitude = -1;
	protected int _previousOutfitAttitude = -1;

	/// <summary>
	/// True while the image wheel sits at its on-screen position and its filter list is off screen.
	/// toggleList flips it.
	/// </summary>
	private bool _hairScrollerOnScreen = true;
	private bool _bodyScrollerOnScreen = true;
	private bool _outfitScrollerOnScreen = true;

	private void Start() 
	{
		// Delegates are assigned before loadData because ReloadData asks the delegate for cell
		// counts, sizes and views.
		_hairScroller.Delegate = this;
		_bodyScroller.Delegate = this;
		_outfitScroller.Delegate = this;

		_hairScroller.scrollerScrolled = imageScrollerScrolled;
		_bodyScroller.scrollerScrolled = imageScrollerScrolled;
		_outfitScroller.scrollerScrolled = imageScrollerScrolled;

		_hairScroller.scrollerTweeningChanged = ImageScrollerTweeningChangedDelegate;
		_bodyScroller.scrollerTweeningChanged = ImageScrollerTweeningChangedDelegate;
		_outfitScroller.scrollerTweeningChanged = ImageScrollerTweeningChangedDelegate;

		_hairFilterScroller.Delegate = this;
		_bodyFilterScroller.Delegate = this;
		_outfitFilterScroller.Delegate = this;

		loadData(0,0,0);
		loadFilterData();

		// Deactivates the object two parents above the hair scroller after everything is loaded,
		// so the panel starts hidden but already filled.
		_hairScroller.transform.parent.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Rebuilds all three image lists in place (creating them on first use), reloads each scroller,
	/// then resets the current indices and jumps each wheel to a random entry. Start passes 0 for
	/// all three, so every wheel holds the whole collection and data index equals collection index.
	/// </summary>
	protected void loadData(int hairAttitude, int bodyAttitude, int outfidAttitude) 
	{
        if(_hairData == null) {
            _hairData = new SmallList<CellData>();
        } else {
            _hairData.Clear();
        }

        loadTable(hairAttitude, _hairData, 1);
        _hairScroller.ReloadData();

        if(_bodyData == null) {
            _bodyData = new SmallList<CellData>();
        } else {
            _bodyData.Clear();
        }

		loadTable(bodyAttitude, _bodyData, 2);
        _bodyScroller.ReloadData();

        if(_outfitData == null) {
            _outfitData = new SmallList<CellData>();
        } else {
            _outfitData.Clear();
        }

		loadTable(outfidAttitude, _outfitData, 3);
        _outfitScroller.ReloadData();

        randomizeImages();

        setScrollLocation();
	}

	/// <summary>
	/// Builds one filter row per attitude name, skipping element 0 of the attitude data, so each
	/// filter list has Length - 1 rows, the same count GetNumberOfCells returns for filter
	/// scrollers. Each body and outfit row is built with TextCellData's copy constructor, which
	/// copies the fields but leaves selectedChanged null, so the three lists never share a row
	/// object.
	/// </summary>
	protected void loadFilterData()
	{
		_hairFilterData = new SmallList<TextCellData>();
        _bodyFilterData = new SmallList<TextCellData>();
        _outfitFilterData = new SmallList<TextCellData>();

		for(int i = 1; i<Main.getInstnace().getAttitudeData().Length; i++) {

			TextCellData data = new TextCellData();
			data.textToDisplay = Main.getInstnace().getAttitudeData()[i];
			data.rollID = 1;
			data.collectionId = 0;
			data.Selected = false;

			TextCellData data1 = new TextCellData(data);
			data1.rollID = 2;

			TextCellData data2 = new TextCellData(data);
			data2.rollID = 3;
			
			_hairFilterData.Add(data);
			_bodyFilterData.Add(data1);
			_outfitFilterData.Add(data2);
			
		}

		_hairFilterScroller.ReloadData();
		_bodyFilterScroller.ReloadData();
		_outfitFilterScroller.ReloadData();


		 // A negative target wraps from the end of the list. For example, with 9 attitude names
		 // and _hairAttitude at 1, the jump goes to index 9 + (1 - 2) = 8. Otherwise it goes to
		 // _hairAttitude - 2.
		 if (_hairAttitude - 2 < 0) {
			_hairFilterScroller.JumpToDataIndex(Main.getInstnace().getAttitudeData().Length + (_hairAttitude-2), 0, 0, false);
		} else {
			_hairFilterScroller.JumpToDataIndex(_hairAttitude-2, 0, 0, false);
		}

		if (_bodyAttitude - 2 < 0) {
			_bodyFilterScroller.JumpToDataIndex(Main.getInstnace().getAttitudeData().Length + (_bodyAttitude-2), 0, 0, false);
		} else {
			_bodyFilterScroller.JumpToDataIndex(_bodyAttitude-2, 0, 0, false);
		}

		if (_outfitAttitude - 2 < 0) {
			_outfitFilterScroller.JumpToDataIndex(Main.getInstnace().getAttitudeData().Length + (_outfitAttitude-2), 0, 0, false);
		} else {
			_outfitFilterScroller.JumpToDataIndex(_outfitAttitude-2, 0, 0, false);
		}

		// The filter lists begin off screen; toggleList moves them into view.
		_hairFilterScroller.transform.localPosition =  _offScreenPosition;
		_bodyFilterScroller.transform.localPosition = _offScreenPosition;
		_outfitFilterScroller.transform.localPosition = _offScreenPosition;
		
	}

	/// <summary>
	/// Fills array with the collection slice for attitude id, from getDollCountByAttitude()[id] up
	/// to the next entry's value, or to the end of the collection when id is 8 or more. Id 0 takes
	/// the whole collection. For example, with counts[3] = 10 and counts[4] = 17, id 3 adds indices
	/// 10 to 16 (seven cells). rollID picks whether hair_id, body_id or outfit_id becomes the
	/// sprite path.
	/// </summary>
	protected void loadTable(int id, SmallList<CellData> array, int rollID)
	{
		int start = Main.getInstnace().getDollCountByAttitude()[id];
		int end;

		if(id<8) {
			end = Main.getInstnace().getDollCountByAttitude()[id+1];
		} else {
			end = Main.getInstnace().getMixieCollection().Count;
		}

		if(id == 0) {
			start = 0;
			end = Main.getInstnace().getMixieCollection().Count;
		}

		for (var i = start; i < end; i++)
		{
			CellData data;
			data = new CellData();

			if(rollID == 1) {
				data.spritePath = Main.getInstnace().getMixieCollection()[i].hair_id;
			} else if(rollID == 2) {
				data.spritePath = Main.getInstnace().getMixieCollection()[i].body_id;
			} else if(rollID == 3) {
				data.spritePath = Main.getInstnace().getMixieCollection()[i].outfit_id;
			}

			data.rollID = rollID;
			// Stores the collection index, not the list position, so a cell can be traced back to
			// its collection entry even when the list is a slice.
			data.collectionId = i;

			array.Add(data);
		}
	}

	//filter buttons called this function
	public void toggleList(int listId)
	{
		// Each case works the same way. If the wheel is showing, it swaps in the filter list,
		// clears old highlights and scrolls the list near the current attitude. Otherwise it swaps
		// the wheel back and, only after a tap, jumps the wheel.
		switch(listId) 
		{
			case 1: 
				if(_hairScrollerOnScreen) {

					_hairScroller.transform.localPosition = _offScreenPosition;
					_hairFilterScroller.transform.localPosition = _filterScrollerPositions[0];
					_hairScrollerOnScreen = false;

					resetSelected(_hairFilterData);

					_previousHairAttitude = _hairAttitude;
					// Same wrap rule as in loadFilterData, shifted one row further. With 9 names,
					// attitude 2 gives 9 + 2 - 4 = 7; attitude 5 gives 5 - 3 = 2.
					if(_hairAttitude-2 <= 0) { 
						_hairFilterScroller.JumpToDataIndex(Main.getInstnace().getAttitudeData().Length + (_hairAttitude)-4, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);
					} else {
						_hairFilterScroller.JumpToDataIndex((_hairAttitude)-3, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);
					}
					
				} else {
					_hairScroller.transform.localPosition = _imageScrollerPositions[0];
					_hairFilterScroller.transform.localPosition = _offScreenPosition;
					_hairScrollerOnScreen = true;
					// Returns from toggleList without jumping when no filter was tapped, keeping
					// the wheel's current position.
					if(!_updateHair) { return; }
					_updateHair = false;

					if(_hairAttitude != 0) {
						// The handlers treat StartDataIndex + 1 as the selection, so jumping to
						// one before counts[tag - 1] puts that index in the selected slot. For
						// example, counts[tag - 1] = 12 gives a jump to 11.
						int dataIndex = Main.getInstnace().getDollCountByAttitude()[_hairAttitude - 1] - 1;
						_hairScroller.JumpToDataIndex(dataIndex, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);

					} else {
						// For tag 0 the jump goes to the last index, which puts index 0 in the
						// selected slot, and _currentHair is set to match.
						_hairScroller.JumpToDataIndex(Main.getInstnace().getMixieCollection().Count - 1, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);
						_currentHair = 0;
					}
				}

				break;

			case 2:
				if(_bodyScrollerOnScreen) {

					_bodyScroller.transform.localPosition = _offScreenPosition;
					_bodyFilterScroller.transform.localPosition = _filterScrollerPositions[1];
					_bodyScrollerOnScreen = false;

					resetSelected(_bodyFilterData);
					_previousBodyAttitude = _bodyAttitude;
					if(_bodyAttitude-2 <= 0) { 
						_bodyFilterScroller.JumpToDataIndex(Main.getInstnace().getAttitudeData().Length + (_bodyAttitude)-4, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);
					} else {
						_bodyFilterScroller.JumpToDataIndex((_bodyAttitude)-3, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);
					}


					
				} else {
					_bodyScroller.transform.localPosition = _imageScrollerPositions[1];
					_bodyFilterScroller.transform.localPosition = _offScreenPosition;
					_bodyScrollerOnScreen = true;
					if(!_updateBody) { return; }
					_updateBody = false;

					if(_bodyAttitude != 0) { 
						int dataIndex = Main.getInstnace().getDollCountByAttitude()[_bodyAttitude - 1] - 1;
						_bodyScroller.JumpToDataIndex(dataIndex, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);	
					} else {
						_bodyScroller.JumpToDataIndex(Main.getInstnace().getMixieCollection().Count - 1, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);
						_currentBody = 0;
					}		
				}

				break;

			case 3:
				if(_outfitScrollerOnScreen) {

					_outfitScroller.transform.localPosition = _offScreenPosition;
					_outfitFilterScroller.transform.localPosition = _filterScrollerPositions[2];
					_outfitScrollerOnScreen = false;

					resetSelected(_outfitFilterData);
					_previousOutfitAttitude = _outfitAttitude;
					if(_outfitAttitude-2 <= 0) { 
						_outfitFilterScroller.JumpToDataIndex(Main.getInstnace().getAttitudeData().Length + (_outfitAttitude)-4, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);
					} else {
						_outfitFilterScroller.JumpToDataIndex((_outfitAttitude)-3, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);
					}

				} else {
					_outfitScroller.transform.localPosition = _imageScrollerPositions[2];
					_outfitFilterScroller.transform.localPosition = _offScreenPosition;
					_outfitScrollerOnScreen = true;
					if(!_updateOutfit) { return; }
					_updateOutfit = false;

					if(_outfitAttitude != 0) { 
						int dataIndex = Main.getInstnace().getDollCountByAttitude()[_outfitAttitude - 1] - 1;
						_outfitScroller.JumpToDataIndex(dataIndex, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);	
					} else {
						_outfitScroller.JumpToDataIndex(Main.getInstnace().getMixieCollection().Count - 1, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);
						_currentOutfit = 0;
					}

				}

				break;
		}
	}

	/// <summary>
	/// Only zeroes the three current indices; the random positioning happens in setScrollLocation,
	/// which loadData calls right after.
	/// </summary>
	public void randomizeImages() { 

		_currentHair = 0;
		_currentBody = 0;
		_currentOutfit = 0;


	}

	public void setScrollLocation()
	{
		// Seeds from the hash of the current time. Each wheel gets its own draw from 0 to 43
		// inclusive, used both as the collection index for the label and as the scroller data
		// index. These agree because loadData(0,0,0) loads every wheel with the whole collection.
		System.Random rnd = new System.Random(DateTime.Now.GetHashCode());
		int i = rnd.Next(0, 44);

		_hairFilterText.text = Main.getInstnace().getMixieCollection()[i].attitude;
		_hairScroller.JumpToDataIndex(i, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);
		
		i = rnd.Next(0, 44);

		_bodyFilterText.text = Main.getInstnace().getMixieCollection()[i].attitude;
		_bodyScroller.JumpToDataIndex(i, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);
		
		i = rnd.Next(0, 44);

		_outfitFilterText.text = Main.getInstnace().getMixieCollection()[i].attitude;
		_outfitScroller.JumpToDataIndex(i, 0, 0, false, EnhancedScroller.TweenType.immediate, 0);
	}

	#region enhanced scroller iterface implimentations

    /// <summary>
    /// Any scroller that is not one of the three image wheels is treated as a filter list. All
    /// three filter lists share the count Length - 1.
    /// </summary>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
      
        int numberOfCells = 0;

		if(scroller==_hairScroller) {
			numberOfCells = _hairData.Count;
		} else if(scroller==_bodyScroller) {
			numberOfCells = _bodyData.Count;
		} else if(scroller==_outfitScroller) {
			numberOfCells = _outfitData.Count;
		} else {
			numberOfCells = Main.getInstnace().getAttitudeData().Length-1;
		}
		
		return numberOfCells;
    }

    /// <summary>
    /// Fixed cell sizes per wheel; all filter rows are 70 units.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
		if(scroller==_hairScroller) {
			return 260;
		} else if(scroller==_bodyScroller) {
			return 280;
		} else if(scroller==_outfitScroller) {
			return 210; 
		} else {
			return 70;
		}
		
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // Image wheels get a prefab-specific recycled view filled from that wheel's list. The
        // final return null is reached only if none of the three matches, which the outer test
        // already excludes.
        if(scroller==_hairScroller ||  scroller==_bodyScroller ||  scroller==_outfitScroller)
		{	
			// first, we get a cell from the scroller by passing a prefab.
			// if the scroller finds one it can recycle it will do so, otherwise
			// it will create a new cell.
			if(scroller==_hairScroller) {
				HairCellView cellView = scroller.GetCellView(hairCellPrefab) as HairCellView;

				// pass the data to the cell's view which will update its UI
				cellView.SetData(_hairData[dataIndex]);

				// store the data index in the cell view so we can tell which
				// cell information it represents when it is being reused
				cellView.dataIndex = dataIndex;

				// return the cell to the scroller
				return cellView;

			} else if(scroller==_bodyScroller) {

			
				BodyCellView cellView = scroller.GetCellView(bodyCellPrefab) as BodyCellView;

				cellView.SetData(_bodyData[dataIndex]);

				cellView.dataIndex = dataIndex;

				return cellView;

			} else if(scroller==_outfitScroller) {
			
				OutfitCellView cellView = scroller.GetCellView(outfitCellPrefab) as OutfitCellView;

				cellView.SetData(_outfitData[dataIndex]);

				cellView.dataIndex = dataIndex;

				return cellView;

			} 

			return null;
		} else {
			//unique tag for getting correct index in filter list
			

			TextCellView cellView = scroller.GetCellView(textPrefab) as TextCellView;

			if(scroller==_hairFilterScroller) {
				cellView.SetData(_hairFilterData[dataIndex]);	
				int tag = dataIndex;
				// Cell views are recycled, so old listeners are removed first. Otherwise a reused
				// row would also fire the callback for the index it showed before. The tag copy
				// captures this call's dataIndex for the lambda.
				cellView.GetComponent<Button>().onClick.RemoveAllListeners();
				cellView.GetComponent<Button>().onClick.AddListener(() => onHairFilterTapped(tag));
			
			} if(scroller==_bodyFilterScroller) {
				cellView.SetData(_bodyFilterData[dataIndex]);
				int tag = dataIndex;
				cellView.GetComponent<Button>().onClick.RemoveAllListeners();
				cellView.GetComponent<Button>().onClick.AddListener(() => onBodyFilterTapped(tag));
			} if(scroller==_outfitFilterScroller) {
				cellView.SetData(_outfitFilterData[dataIndex]);
				int tag = dataIndex;
				cellView.GetComponent<Button>().onClick.RemoveAllListeners();
				cellView.GetComponent<Button>().onClick.AddListener(() => onOutfitFilterTapped(tag));
			}

			cellView.dataIndex = dataIndex;

			return cellView;
		}
    }

	/// <summary>
	/// Reads the selection as StartDataIndex + 1, wrapping to the start when that passes the
	/// collection end. It then updates the label and attitude of the matching wheel and plays the
	/// looping spin sound while scrolling and the lock sound when scrolling stops. Start does not
	/// assign it to any scroller's callbacks.
	/// </summary>
	public void DollScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling)
	{
		int startIndex = scroller.StartDataIndex+1;

		if(startIndex>=Main.getInstnace().getMixieCollection().Count) {
			startIndex -= Main.getInstnace().getMixieCollection().Count;
		}

		if(scroller==_hairScroller) {

			Debug.Log("DollScrollerScrollingChangedDelegate \nstart index " + scroller.StartDataIndex + "end index " + scroller.EndDataIndex);

			_currentHair = startIndex;	

			_hairFilterText.text = Main.getInstnace().getMixieCollection()[_currentHair].attitude;

			_hairAttitude = Main.getInstnace().getMixieCollection()[_currentHair].attitude_id;

			// Entry 0 shows attitude name 1 instead of its own attitude text; the same rule is in
			// every handler below.
			if(_currentHair == 0) {
				_hairFilterText.text = Main.getInstnace().getAttitudeData()[1];
			}
		} else if(scroller==_bodyScroller) {

			_currentBody = startIndex;

			_bodyFilterText.text = Main.getInstnace().getMixieCollection()[_currentBody].attitude;

			_bodyAttitude = Main.getInstnace().getMixieCollection()[_currentBody].attitude_id;
			
			if(_currentBody == 0) {
				_bodyFilterText.text = Main.getInstnace().getAttitudeData()[1];
			}

		} else if(scroller==_outfitScroller) {

			_currentOutfit = startIndex;

			_outfitFilterText.text = Main.getInstnace().getMixieCollection()[_currentOutfit].attitude;

			_outfitAttitude = Main.getInstnace().getMixieCollection()[_currentOutfit].attitude_id;

			if(_currentOutfit == 0) {
				_outfitFilterText.text = Main.getInstnace().getAttitudeData()[1];
			}
		}
		
		if(scrolling) {
			playSound(1);
		} else {
			playSound(2);
		}
	}

	#endregion
	 
	/// <summary>
	/// Finds the middle visible cell on every scroll step. If the visible range wraps (start after
	/// end), 45 is added to end so the span stays positive. For example, start 10 and end 14 give a
	/// span of 4, so hair and body pick 12 while outfit, which needs a span of 5, picks 11.
	/// </summary>
	public void imageScrollerScrolled(EnhancedScroller scroller, Vector2 val, float scrollPosition) 
	{
		int startIndex = scroller.StartDataIndex;
		int endIndex = scroller.EndDataIndex;

		if(startIndex>endIndex) {
			endIndex+=45;
		}
		int i = endIndex - startIndex;

		int middleIndex = scroller.StartDataIndex+1;

		if(scroller==_hairScroller || scroller==_bodyScroller) {
			if(i>=4) {
				middleIndex++;	
			}
		} else if (scroller==_outfitScroller) {
			if(i>=5) {
				middleIndex++;
			}
		}
		

		// Wraps a middle index that passes the collection end back to the start.
		if(middleIndex>=Main.getInstnace().getMixieCollection().Count) {
			middleIndex -= Main.getInstnace().getMixieCollection().Count;
		}

		if(scroller==_hairScroller) {

			_currentHair = middleIndex;

			_hairFilterText.text = Main.getInstnace().getMixieCollection()[_currentHair].attitude;

			_hairAttitude = Main.getInstnace().getMixieCollection()[_currentHair].attitude_id;

			if(_currentHair == 0) {
				_hairFilterText.text = Main.getInstnace().getAttitudeData()[1];
			}

		} else if(scroller==_bodyScroller) {

			_currentBody = middleIndex;

			_bodyFilterText.text = Main.getInstnace().getMixieCollection()[_currentBody].attitude;

			_bodyAttitude = Main.getInstnace().getMixieCollection()[_currentBody].attitude_id;

			if(_currentBody == 0) {
				_bodyFilterText.text = Main.getInstnace().getAttitudeData()[1];
			}

		} else if(scroller==_outfitScroller) {

			_currentOutfit = middleIndex;

			_outfitFilterText.text = Main.getInstnace().getMixieCollection()[_currentOutfit].attitude;

			_outfitAttitude = Main.getInstnace().getMixieCollection()[_currentOutfit].attitude_id;

			if(_currentOutfit == 0) {
				_outfitFilterText.text = Main.getInstnace().getAttitudeData()[1];
			}
		}

		

	}
	 
	/// <summary>
	/// On tween end, once _set is true, plays the lock sound and takes StartDataIndex + 1 (wrapped)
	/// as the selection, like the scroll handler but without the span adjustment.
	/// </summary>
	public void ImageScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening)
	{
		if(!tweening) {

			if (!_set) return;

			playSound(2);

			int startIndex = scroller.StartDataIndex+1;

			if(startIndex>=Main.getInstnace().getMixieCollection().Count) {
				startIndex -= Main.getInstnace().getMixieCollection().Count;
			}

			if(scroller==_hairScroller) {

				_currentHair = startIndex;

				_hairFilterText.text = Main.getInstnace().getMixieCollection()[_currentHair].attitude;

				_hairAttitude = Main.getInstnace().getMixieCollection()[_currentHair].attitude_id;

				if(_currentHair == 0) {
					_hairFilterText.text = Main.getInstnace().getAttitudeData()[1];
				}

			} else if(scroller==_bodyScroller) {

				_currentBody = startIndex;

				_bodyFilterText.text = Main.getInstnace().getMixieCollection()[_currentBody].attitude;

				_bodyAttitude = Main.getInstnace().getMixieCollection()[_currentBody].attitude_id;

				if(_currentBody == 0) {
					_bodyFilterText.text = Main.getInstnace().getAttitudeData()[1];
				}

			} else if(scroller==_outfitScroller) {

				_currentOutfit = startIndex;

				_outfitFilterText.text = Main.getInstnace().getMixieCollection()[_currentOutfit].attitude;

				_outfitAttitude = Main.getInstnace().getMixieCollection()[_currentOutfit].attitude_id;

				if(_currentOutfit == 0) {
					_outfitFilterText.text = Main.getInstnace().getAttitudeData()[1];
				}
			}
		} else {

			// The spin sound plays on every tween start. The first start also flips _set and
			// returns, so later tween ends are processed.
			playSound(1);

			if(!_set) { 
				_set = true;
				return;
			}
		}
	}


	#region filter seletion
	//called from hair filt buttons 
	public void onHairFilterTapped(int tag)
	{
		// Setting Selected fires the bound cell view's selectedChanged, which recolours the row at
		// once. The 0.3 second Invoke, which finds hideScroller by name, lets the highlight show
		// before the overlay is hidden.
		_updateHair = true;

		_hairAttitude = tag;

		_hairFilterData[tag].Selected = true;

		Invoke("hideScroller",0.3f);
			
	}

	//called from body filter buttons
	public void onBodyFilterTapped(int tag)
	{
		_bodyAttitude = tag;

		_updateBody = true;

		_bodyFilterData[tag].Selected = true;

		Invoke("hideScroller",0.3f);
		
	}

	//called from filter outift buttons
	public void onOutfitFilterTapped(int tag)
	{
		_outfitAttitude = tag;

		_updateOutfit = true;

		_outfitFilterData[tag].Selected = true;
	
		Invoke("hideScroller",0.3f);

	}

	protected void hideScroller()
	{
		_popSwap.hideTransparancy();
	}

	/// <summary>
	/// Clearing every row leaves only the next tapped row highlighted. The Selected setter notifies
	/// the cell view only when the value actually changes.
	/// </summary>
	private void resetSelected(SmallList<TextCellData> list)
	{
		for(int i = 0; i<list.Count; i++) {
			list[i].Selected = false;
		}
	}

	#endregion

	/// <summary>
	/// Tag 1 plays the looping spin clip, 2 plays the lock clip once and 3 only stops. Stop comes
	/// first so a new clip replaces the one playing, and volume is re-read from Main on every play.
	/// </summary>
	public void playSound(int tag)
	{
		switch(tag) 
		{
			case 1: 

				_audio.Stop();

				_audio.volume = Main.getInstnace().getVolume();

				_audio.clip = _spinningSound;
				
				_audio.loop = true;

				_audio.Play();
				
				break;
			case 2: 

				_audio.Stop();

				_audio.volume = Main.getInstnace().getVolume();

				_audio.clip = _lockSound;
				_audio.loop = false;
				_audio.Play();
				break;
			case 3:
				_audio.Stop();
				break;
		}
	}
}
