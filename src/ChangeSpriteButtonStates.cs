/*
 * Gives a button a hover look while the input manager reports it hovered. OnEnable subscribes to
 * onButtonHover and caches the current scale and collider size. A matching hover sets two flags;
 * LateUpdate applies the hover sprite and/or scale, then clears the flags. The effect therefore
 * lasts only for frames in which a hover is reported before LateUpdate.
 */
using UnityEngine;

public class ChangeSpriteButtonStates : MonoBehaviour {
	public Sprite normalTexture;
	public Sprite hoverTexture;
	public bool scale = false;
	public bool sprite = false;

	public float scaleValue;
	
	private SpriteRenderer BG;
	private IInput inputInterface;
	private Vector3 currentScale;
	private Vector3 currentColliderSize;
	
	private bool buttonPressedScale;
	private bool buttonPressedSprite;

	private void OnDisable()
	{
		inputInterface.onButtonHover -= ButtonPressed;
	}
	
	private void ButtonPressed(GameObject button)
	{
		// Matching is by name, so any object sharing this object's name also triggers it.
		if(button.name == this.gameObject.name)
		{
			buttonPressedScale = true;
			buttonPressedSprite = true;
		}
	}
	
	private void OnEnable()
	{		
		BG = this.gameObject.GetComponent<SpriteRenderer>();
		inputInterface = GameManager.Instance.GetInputManager();
		inputInterface.onButtonHover += ButtonPressed;
		
		currentScale = this.gameObject.transform.localScale;
		currentColliderSize = this.gameObject.GetComponent<BoxCollider>().size;
	}
	void Start () 
	{
		
	}
	
	private void ChangeSprite()
	{
		if(buttonPressedSprite)
		{
			if(BG.sprite != hoverTexture)
				BG.sprite = hoverTexture;
		}
		else 
		{
			if(BG.sprite != normalTexture)
				BG.sprite = normalTexture;
		}		
		buttonPressedSprite = false;
	}
	
	private void ChangeScale()
	{
		if(buttonPressedScale)
		{
			if(transform.localScale == currentScale)
			{
				transform.localScale = new Vector3(scaleValue,scaleValue,scaleValue);
				if(scaleValue < 1)
				{
					// Widens the collider to make up for the smaller scale: size 2 with scaleValue
					// 0.5 gives 2 + 1.1 × 2 × 0.5 = 3.1.
					this.gameObject.GetComponent<BoxCollider>().size = 
						currentColliderSize + 1.1f * currentColliderSize * (1 - scaleValue);
				}
			}
			
			
		}
		else 
		{

			if(transform.localScale != currentScale)
			{
				transform.localScale = currentScale;
				GetComponent<BoxCollider>().size = currentColliderSize;
			}
		}
		
		buttonPressedScale = false;
	}
	
	void LateUpdate () 
	{
		if(sprite)
		{
			ChangeSprite();
		}
		if(scale)
		{
			ChangeScale();
		}
	}
}
