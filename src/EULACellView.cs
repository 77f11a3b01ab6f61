using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using TMPro;

/// <summary>
/// First page cell; needs at least 8 displayText labels.
/// </summary>
public class EULACellView1 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		// Texts are copied by position and the loop length comes from the data. displayText needs
		// at least that many labels or an IndexOutOfRangeException is thrown, and any extra labels
		// keep their previous text.
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Second page cell; needs at least 5 displayText labels.
/// </summary>
public class EULACellView2 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Third page cell; needs at least 3 displayText labels.
/// </summary>
public class EULACellView3 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Fourth page cell; needs at least 5 displayText labels.
/// </summary>
public class EULACellView4 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Fifth page cell; needs at least 3 displayText labels.
/// </summary>
public class EULACellView5 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Sixth page cell; needs at least 2 displayText labels.
/// </summary>
public class EULACellView6 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Seventh page cell; needs at least 4 displayText labels.
/// </summary>
public class EULACellView7 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Eighth page cell; needs at least 3 displayText labels.
/// </summary>
public class EULACellView8 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Ninth page cell; needs at least 5 displayText labels.
/// </summary>
public class EULACellView9 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Tenth page cell; needs at least 5 displayText labels.
/// </summary>
public class EULACellView10 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Eleventh page cell; needs at least 8 displayText labels.
/// </summary>
public class EULACellView11 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Twelfth page cell; needs at least 8 displayText labels.
/// </summary>
public class EULACellView12 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Thirteenth page cell; needs at least 7 displayText labels.
/// </summary>
public class EULACellView13 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Fourteenth page cell; needs at least 3 displayText labels.
/// </summary>
public class EULACellView14 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Fifteenth page cell; needs at least 7 displayText labels.
/// </summary>
public class EULACellView15 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Sixteenth page cell; needs at least 5 displayText labels.
/// </summary>
public class EULACellView16 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Shown for page 17 through _cellPrefab_17_andr; needs at least 4 labels.
/// </summary>
public class EULACellView17 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Needs at least as many labels as the page it is given has texts.
/// </summary>
public class EULACellView18 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Shown for page 18 through _cellPrefab_18_andr; needs at least 5 labels.
/// </summary>
public class EULACellView19 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Shown for page 19 through _cellPrefab_19_andr; needs at least 4 labels.
/// </summary>
public class EULACellView20 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Shown for page 20 through _cellPrefab_20_andr; needs at least 3 labels.
/// </summary>
public class EULACellView21 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Shown for page 21 through _cellPrefab_21_andr; needs at least 5 labels.
/// </summary>
public class EULACellView22 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Shown for page 22 through _cellPrefab_22_andr; needs at least 6 labels.
/// </summary>
public class EULACellView23 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
/// <summary>
/// Shown for page 23 through _cellPrefab_23_andr; needs at least 5 labels.
/// </summary>
public class EULACellView24 : EnhancedScrollerCellView
{
	public TextMeshProUGUI[] displayText;
	// this function is used to set the data associated with the cell view
	public void SetData(ScrollerData data)
	{
		for(int i=0;i<data._textToDisplay.Length;i++)
		{
			displayText [i].text = data._textToDisplay [i];
		}
	}
}
