using UnityEngine;

public class CursorManager : MonoBehaviour, ICursor {
	
	public Texture2D defaultCursor;//defaul cursor texture
	public Texture2D hoverCursor;//cursor for hover items
	private bool hoverCursorActive;//mark the current active cursor
	private bool defaultCursorActive;
	
	void Start(){
		SetDefaultCursor();//start with default cursor
	}
	//set cursor to default type
	public void SetDefaultCursor()
	{
		if(!defaultCursorActive){//set cursor to normal if it isn't already
			Cursor.SetCursor(defaultCursor, Vector2.zero, CursorMode.Auto);
			defaultCursorActive = true;//change flag 
			hoverCursorActive = false;
		}
	}
	//set cursor to hover type
	public void SetHoverCursor()
	{
		if(!hoverCursorActive){//set cursor to hover if it isn't already
			Cursor.SetCursor(hoverCursor, Vector2.zero, CursorMode.Auto);
			hoverCursorActive = true;//change flag
			defaultCursorActive = false;
		}
	}
}
