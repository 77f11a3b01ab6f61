using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EnhancedUI;
using Random = UnityEngine.Random;
using EnhancedUI.EnhancedScroller;

public class MatchUpScrollController : MonoBehaviour, IEnhancedScrollerDelegate {


	SmallList<CellData> _hairData;
	SmallList<CellData> _bodyData;
	SmallList<CellData> _outfitData;
	
	public EnhancedScroller _hairScroller;
	public EnhancedScroller _bodyScroller;
	public EnhancedScroller _outfitScroller;
	public EnhancedScrollerCellView hairCellPrefab;
	public EnhancedScrollerCellView bodyCellPrefab;
	public EnhancedScrollerCellView outfitCellPrefab;

	public int _currentHair, _currentBody, _currentOutfit;

	protected int _hairAttitude = -1;
	protected int _bodyAttitude = -1;
	protected int _outfitAttitude = -1;
	protected int _previousHairAttitude = -1;
	protected int _previousBodyAttitude = -1;
	protected int _previousOutfitAttitude = -1;

	public Vector3[] _imageScrollerPositions;
	public Vector3 _offScreenPosition;

	public bool _randomizing;

	public bool _set;

	public AudioSource _audio;
	public AudioClip _spinningSound;
	public AudioClip _lockSound;
	
    void Start()
    {
		_hairScroller.Delegate = this;
		_bodyScroller.Delegate = this;
		_outfitScroller.Delegate = this;

		_hairScroller.scrollerScrolled = this.imageScrollerScrolled;
		_bodyScroller.scrollerScrolled = this.imageScrollerScrolled;
		_outfitScroller.scrollerScrolled = this.imageScrollerScrolled;
		
		_hairScroller.scrollerTweeningChanged = this.ImageScrollerTweeningChangedDelegate;
		_bodyScroller.scrollerTweeningChanged = this.ImageScrollerTweeningChangedDelegate;
		_outfitScroller.scrollerTweeningChanged = this.ImageScrollerTweeningChangedDelegate;

		GameObject par = _hairScroller.transform.parent.transform.parent.gameObject;
		par.SetActive(false);
		par.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// load the data for the table. 
    /// </summary>
	/// <param name="dollID">The recipient mixie's ID, so that he doesn't show up as match.</param>
	/// <param name="maxDolls">The maximum number of items to choose randomly from for match ups.</param>
	public void loadData(int dollId, int maxDolls){

		if(_hairData == null){
			_hairData = new SmallList<CellData>();
		}else{
			_hairData.Clear();
		}
		
		if(_bodyData == null){
			_bodyData = new SmallList<CellData>();
		}else{
			_bodyData.Clear();
		}
		
		if(_outfitData == null){
			_outfitData = new SmallList<CellData>();
		}else{
			_outfitData.Clear();
		}

		loadTable(maxDolls, dollId);

		_hairScroller.ReloadData(0.0f);

		_outfitScroller.ReloadData(0.0f);

		_bodyScroller.ReloadData(0.0f);
		
		randomizeImages();
	}//end of loadData

	/// <summary>
	/// Loads the collection of mixie.
	/// </summary>
	/// <param name="idToInclude">ID of the recipient mixie.</param>
	protected void loadTable(int count, int idToInclude){
		SmallList<int> randomInts = new SmallList<int>();
		randomInts.Add(idToInclude);
		System.Random rando = new System.Random(System.DateTime.Now.GetHashCode());
		int num = rando.Next(0, 44);
		int i = 1;
		while (i < count) {
			if(randomInts.Contains(num)){
				num = rando.Next(0, 44);
				continue;
			}
			randomInts.Add(num);
			num = rando.Next(0, 44);
			i++;
		}

		List<Mixie> collection = Main.getInstnace().getMixieCollection();
		
		for(i = 0; i < count; i++){
			CellData aData = new CellData();
			aData.spritePath = collection[randomInts[i]].hair_id;
			aData.rollID = 1;
			aData.collectionId = i;
			aData.mainId = randomInts[i];
			_hairData.Add(aData);
			aData = new CellData();
            aData.spritePath = collection[randomInts[i]].body_id;
            aData.rollID = 2;
			aData.collectionId = i;
			aData.mainId = randomInts[i];
			_bodyData.Add(aData);
			aData = new CellData();
            aData.spritePath = collection[randomInts[i]].outfit_id;
            aData.rollID = 3;
			aData.collectionId = i;
			aData.mainId = randomInts[i];
			_outfitData.Add(aData);
		}
	}//end of loadTable

	/// <summary>
	/// Resets the current hair, body and outfit selections to the first item.
	/// </summary>
	public void randomizeImages(){
		_currentHair = 0;
		_currentBody = 0;
		_currentOutfit = 0;
	}//end of randomizeImages


	/// <summary>
	/// Sets the scroller location.
	/// </summary>
	public void setScrollLocation(){
		System.Random rando = new System.Random(System.DateTime.Now.GetHashCode());
		int dataIndex = rando.Next(1, _hairData.Count);
		_hairScroller.JumpToDataIndex(dataIndex,0.0f,0.0f,false,EnhancedScroller.TweenType.immediate);
		rando = new System.Random(rando.Next());
		dataIndex = rando.Next(1, _bodyData.Count);
		_bodyScroller.JumpToDataIndex(dataIndex,0.0f,0.0f,false,EnhancedScroller.TweenType.immediate);
		rando = new System.Random(rando.Next());
		dataIndex = rando.Next(1, _outfitData.Count);
		_outfitScroller.JumpToDataIndex(dataIndex,0.0f,0.0f,false,EnhancedScroller.TweenType.immediate);
	}//end of setScrollLocation
	 

	/// <summary>
	/// enhancedscroller API - Returns number of cells / views.
	/// </summary>
	/// <returns>The number of cells.</returns>
	/// <param name="scroller">Scroller.</param>
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
        int count = 0; 
		if(scroller == _hairScroller)
        	count = _hairData.Count;
		else if(scroller == _bodyScroller)
        	count = _bodyData.Count; 
		else if(scroller == _outfitScroller)
        	count = _outfitData.Count;
		else
			count = Main.getInstnace().getAttitudeData().Length-1;//fallthrough condition
        return count; // Return the total count of cells
    }

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
		if(scroller == _hairScroller)
        	return 260.0f; // Return the width of the particular cell (since this is a horizontal scroller)
		else if(scroller == _bodyScroller)
        	return 280.0f; // Return the width of the particular cell (since this is a horizontal scroller)
		else if(scroller == _outfitScroller)
        	return 210.0f; // Return the width of the particular cell (since this is a horizontal scroller)
		else
			return 70.0f;
    }

	
	// Gets the cell to be displayed.
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
		if(scroller == _hairScroller)
		{
		    HairCellView cellView = scroller.GetCellView(hairCellPrefab) as HairCellView;
			cellView.SetData(_hairData[dataIndex]); // Pass the data to the cell so that it knows what data to display
	        cellView.dataIndex = dataIndex;
	        return cellView;
		}
		if(scroller == _bodyScroller)
		{
			BodyCellView cellView = scroller.GetCellView(bodyCellPrefab) as BodyCellView;
			
			cellView.SetData(_bodyData[dataIndex]); // Pass the data to the cell so that it knows what data to display
	        cellView.dataIndex = dataIndex;
	        return cellView;
		}
		if(scroller == _outfitScroller)
		{
			OutfitCellView cellView = scroller.GetCellView(outfitCellPrefab) as OutfitCellView;
			cellView.SetData(_outfitData[dataIndex]); // Pass the data to the cell so that it knows what data to display
	        cellView.dataIndex = dataIndex;

	        return cellView;
		}
		return null;
    }//end of GetCellView

	/// <summary>
	/// enhancedscroller api - Listens for scroll / tween change events.
	/// </summary>
	/// <param name="scroller">Scroller.</param>
	/// <param name="scrolling">Scrolling.</param>
	public void DollScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling)
	{
		int temp = scroller.StartDataIndex + 1;
		if(temp >= _hairData.Count)
			temp -= _hairData.Count;
		if(scroller == _hairScroller){
			_currentHair = temp;
			_hairAttitude = Main.getInstnace().getMixieCollection()[getCurrentHairId()].attitude_id;//getting correct Attitude
		}else if(scroller == _bodyScroller){
			_currentBody = temp;
			_bodyAttitude = Main.getInstnace().getMixieCollection()[getCurrentBodyId()].attitude_id;//getting correct Attitude
		}else if(scroller == _outfitScroller){
			_currentOutfit = temp;
			_outfitAttitude = Main.getInstnace().getMixieCollection()[getCurrentOutfitId()].attitude_id;//getting correct Attitude
		}

		if (scrolling){
			playSound(1);
		}else{
			playSound(2);
		}
	}//end of DollScrollerScrollingChangedDelegate

	/// <summary>
	/// enhancedscroller API - Listens for scroll events and updates the current selection of the scroller.
	/// </summary>
	/// <param name="scroller">Scroller.</param>
	/// <param name="val">Value.</param>
	/// <param name="scrollPosition">Scroll position.</param>
	public void imageScrollerScrolled(EnhancedScroller scroller, Vector2 val, float scrollPosition) {

		int start = scroller.StartDataIndex;
		int end = scroller.EndDataIndex;
		if(start > end)
			end += _hairData.Count;
		int dist = end - start;
		int temp = scroller.StartDataIndex + 1;
		if(scroller == _hairScroller || scroller == _bodyScroller){
			if(dist >= 4)
				temp +=1;
		}
		else if (scroller == _outfitScroller){
			if(dist >=5)
				temp+=1;
		}
		if(temp >= _hairData.Count)
			temp -= _hairData.Count;
		if(scroller == _hairScroller){
			_currentHair = temp;
			_hairAttitude = Main.getInstnace().getMixieCollection()[getCurrentHairId()].attitude_id;//getting correct Attitude
		}else if(scroller == _bodyScroller){
			_currentBody = temp;
			_bodyAttitude = Main.getInstnace().getMixieCollection()[getCurrentBodyId()].attitude_id;//getting correct Attitude
		}else if(scroller == _outfitScroller){
			_currentOutfit = temp;
			_outfitAttitude = Main.getInstnace().getMixieCollection()[getCurrentOutfitId()].attitude_id;//getting correct Attitude
		}
	}//end of imageScrollerScrolled

	/// <summary>
	/// enhancedscroller API - Listens for scroll / tween change events.
	/// </summary>
	/// <param name="scroller">Scroller.</param>
	/// <param name="tweening">Tweening/chekling for the end of tweening.</param>
	public void ImageScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening) {
		if(!tweening){
			if(!_set)
				return;
			playSound(2);
			int temp = scroller.StartDataIndex + 1;
			if(temp >= _hairData.Count)
				temp -= _hairData.Count;
			if(scroller == _hairScroller)
			{
				_currentHair = temp;
				_hairAttitude = Main.getInstnace().getMixieCollection()[getCurrentHairId()].attitude_id;//getting correct Attitude
			}
			else if(scroller == _bodyScroller)
			{
				_currentBody = temp;
				_bodyAttitude = Main.getInstnace().getMixieCollection()[getCurrentBodyId()].attitude_id;//getting correct Attitude
			}
			else if(scroller == _outfitScroller)
			{
				_currentOutfit = temp;
				_outfitAttitude = Main.getInstnace().getMixieCollection()[getCurrentOutfitId()].attitude_id;//getting correct Attitude
			}
		}else{
			playSound(1);
			if(!_set)
			{
				_set = true;
			}
		}
	}//end of ImageScrollerTweeningChangedDelegate

	/// <summary>
	/// play a sound.
	/// </summary>
	/// <param name="tag">Tag. the sound by number.
	/// Tag of 1 == Spin.
	/// Tag 2 == Selected.
	/// Tag 3 == Stop.
	/// 
	/// </param>
	public void playSound(int tag){
		switch(tag){
		case 1://Spin
			_audio.Stop();
			_audio.volume = Main.getInstnace().getVolume();
			_audio.clip = _spinningSound;
			_audio.loop = true;
			_audio.Play();
			break;
		case 2://Selected
			_audio.Stop();
			_audio.volume = Main.getInstnace().getVolume();
			_audio.clip = _lockSound;
			_audio.loop = false;
			_audio.Play();
			break;
		case 3://Stop
			_audio.Stop();
			break;
		}
	}

	public int getCurrentHairId(){
		return _hairData[_currentHair].mainId;
	}

	public int getCurrentBodyId(){
		return _hairData[_currentBody].mainId;
	}

	public int getCurrentOutfitId(){
		return _hairData[_currentOutfit].mainId;
	}
}
