/*
 * Looks up localized strings by id in XML-loaded data and writes them into TextMesh objects,
 * wrapping and shrinking them to fit. The loaded data, current language and size factors are
 * static and shared by every instance, while onChangeLanguage subscribers are kept per instance.
 * ReadXML must run before any lookup. Each method that shows text from an id goes through GetText,
 * which throws NullReferenceException for missing data, ids or translations. Wrapping builds lines
 * word by word, or character by character for JA and ZH, by measuring the mesh, and several
 * methods shrink characterSize in 0.001 steps against the attached collider's bounds.
 */
using System;
using UnityEngine;

public class TextManager : IMultilanguage
{
	/// <summary>
	/// Shared by every instance; it holds the enum's zero value until SetCurrentLanguage changes
	/// it.
	/// </summary>
	public static SuportedLanguages currentLanguage;
	private static LanguageXMLManager languages;
	/// <summary>
	/// Per-language multiplier for characterSize, indexed by the enum's integer value, so enum
	/// values must stay below its 14 entries; all are 1, so sizes are left as given.
	/// </summary>
	private static float[] languageSizeAdjustment = new float[]{ 1f, 1f, 1f, 1f, 1f, 1f, 1f , 1f , 1f , 1f, 1f, 1f, 1f ,1f};
	public event ChangeLanguage onChangeLanguage;
	/// <summary>
	/// Only invokes subscribers; SetCurrentLanguage does not call this, so callers raise it
	/// themselves after changing language. The null check skips the call when nobody has
	/// subscribed.
	/// </summary>
	public void TriggerChangeLanguageEvent()
	{
		if(onChangeLanguage != null)
		{
			onChangeLanguage();		
		}

	}

	public void  ReadXML ( string xmlName = "GameTextXML")
	{
		languages = LanguageXMLManager.Load(xmlName);
		CheckXML();
	}

	/// <summary>
	/// Matches by enum name, so an undefined value cast to the enum, whose name is just its number,
	/// matches nothing and leaves currentLanguage unchanged.
	/// </summary>
	public void  SetCurrentLanguage( SuportedLanguages currentLang)
	{
		
		Array languageValues = Enum.GetValues(typeof(SuportedLanguages));		
		foreach(SuportedLanguages language in languageValues)
		{			
		  if(language.ToString() == currentLang.ToString())
			{
				currentLanguage = language;
				break;
			}
		}
	}

	private static void  CheckXML ()
	{
	}

	/// <summary>
	/// Scans SavedItems in order and returns the currentLanguage column of the first item whose
	/// StringID equals stringId. A language not listed below leaves text as an empty string, which
	/// is returned as is; a null column throws.
	/// </summary>
	public string  GetText (  string stringId )
	{
		// When languages tests false, as before ReadXML has loaded anything, the lookup throws
		// instead of returning.
		if(languages)
		{
			for(int i=0; i < languages.SavedItems.Count; i++)
			{
				if(languages.SavedItems[i].StringID == stringId)
				{
					string text = string.Empty;
					if( currentLanguage == SuportedLanguages.DE	)
					{
						text = languages.SavedItems[i].DE;
					}
					if(currentLanguage == SuportedLanguages.EN)
					{
						text = languages.SavedItems[i].EN;
					}
					if(currentLanguage == SuportedLanguages.ES)
					{
						text = languages.SavedItems[i].ES;
					}
					if(currentLanguage == SuportedLanguages.FR)
					{
						text = languages.SavedItems[i].FR;
					}
					if(currentLanguage == SuportedLanguages.IT)
					{
						text = languages.SavedItems[i].IT;
					}
					if(currentLanguage == SuportedLanguages.JA)
					{
						text = languages.SavedItems[i].JA;
					}
					if(currentLanguage == SuportedLanguages.KO)
					{
						text = languages.SavedItems[i].KO;
					}
					if(currentLanguage == SuportedLanguages.RU)
					{
						text = languages.SavedItems[i].RU;
					}
					if(currentLanguage == SuportedLanguages.ZH)
					{
						text = languages.SavedItems[i].ZH;
					}
					if(text != null)
					{
						return text;
					}
					else
					{
						throw new NullReferenceException( stringId + " does not have a valid translation in " + currentLanguage);                                      
					}
				}
			}
			throw new NullReferenceException( stringId + " was not found in xml");
		}
		else
		{
			throw new NullReferenceException("Languages cannot be null -> try calling ReadXML() first");
		}
	}
	
	/// <summary>
	/// Checks that the id exists, then takes the text from GetText, which searches again and throws
	/// itself when the translation is null.
	/// </summary>
	public void  GetTextWithoutFormating ( string stringId , TextMesh mesh)
	{
		if(languages)
		{
			for(int i=0; i < languages.SavedItems.Count; i++)
			{
				if(languages.SavedItems[i].StringID == stringId)
				{				
					string text =  GetText(stringId.ToString());
					if(text != null)
					{
						mesh.text = text;
					    return;
					}
					else
					{
						throw new NullReferenceException( stringId + " does not have a valid translation in " + currentLanguage);                                      
					}
				}
			}
			throw new NullReferenceException( stringId + " was not found in xml");
		}
		else
		{
			throw new NullReferenceException("Languages cannot be null -> try calling ReadXML() first");
		}
	}
	/// <summary>
	/// Word-wraps the text to width world units. _tempString is the line measured so far; when
	/// adding a word makes it wider than width, that word starts a new line. With width 5 and words
	/// aa, bb, cc each 2 wide: aa (2) and aabb (4) fit, aabbcc (6) does not, giving "aa bb \ncc ".
	/// Each word keeps a trailing space, and a first word already wider than width yields a leading
	/// line break.
	/// </summary>
	public void  GetTextToMatchWidth ( string stringId , TextMesh mesh, float width)
	{		
		string _result = string.Empty;
		string _tempString = string.Empty;
		string text = GetText (stringId);
	
		string[] textWords = text.Split(new char[]{' '});
		
		for (int i=0; i<textWords.Length;i++)
		{
						
			_tempString += textWords[i];
				
			mesh.text = _tempString;
					
			// Renderer bounds are a world-aligned box, so rotation is cleared while measuring to
			// get the width along the text line, then restored.
			Vector3 objectEulerAngles = mesh.transform.eulerAngles;
				
			mesh.transform.eulerAngles = new Vector3(0, 0, 0);
					
			float meshWith = mesh.renderer.bounds.size.x;
					
			mesh.transform.eulerAngles = objectEulerAngles;
				
			if (meshWith > width)
		    {
				_tempString =  textWords[i] + " "; // new Line
								
				_result = _result + "\n" + textWords[i] + " ";
			}					
			else
			{
				_result = _result + textWords[i] + " ";			
			}			
		}		
		
		mesh.text = _result;			
	}
	
	
	/// <summary>
	/// Sets the whole text, then, while it overflows the collider, rewraps it against the
	/// collider's width at the size IsTextInsideMesh has just reduced. The fit test runs before the
	/// counter test, so at most 101 shrink steps of 0.001 happen, 0.101 in all. The loop ends after
	/// 100 passes even if the text still overflows, and without a collider the text is left
	/// unwrapped.
	/// </summary>
	public void GetTextToMatchCollider(string stringId , TextMesh mesh)
	{
		string _result = string.Empty;
		string _tempString = string.Empty;
		string text = GetText (stringId);	
		string[] textWords = text.Split(new char[]{' '});
		
		mesh.text = text;
		int tryOut=0;
		while((!IsTextInsideMesh(mesh)) && (tryOut < 100))
		{
			tryOut++;
			// JA and ZH text is split per character, since it has no spaces to break at.
			if(currentLanguage == SuportedLanguages.JA || currentLanguage == SuportedLanguages.ZH)
			{
				_result = string.Empty;
				_tempString = string.Empty;
				
				for(int i=0; i < text.Length;i++)
				{
					_tempString += text[i];				
					
					mesh.text = _tempString;
					
					Vector3 objectEulerAngles = mesh.transform.eulerAngles;
					
					mesh.transform.eulerAngles = new Vector3(0, 0, 0);
					
					float meshWith = mesh.renderer.bounds.size.x;
					
					mesh.transform.eulerAngles = objectEulerAngles;
					
					if (meshWith > mesh.gameObject.collider.bounds.size.x)
					{
						_tempString =  text[i] + ""; // new Line
						
						_result = _result + "\n" + text[i];
					}					
					else
					{
						_result = _result + text[i] + "";			
					}			
				}		
				mesh.text = _result;			
			}
			else
			{
			    _tempString = string.Empty;
				_result = string.Empty;
			
				for (int i=0; i<textWords.Length;i++)
				{
				
					_tempString += textWords[i];
				
					mesh.text = _tempString;
					
					Vector3 objectEulerAngles = mesh.transform.eulerAngles;
				
					mesh.transform.eulerAngles = new Vector3(0, 0, 0);
					float meshWith = mesh.renderer.bounds.size.x;
					mesh.transform.eulerAngles = objectEulerAngles;
				
					if (meshWith > mesh.gameObject.collider.bounds.size.x)
				    {
						_tempString =  textWords[i] + " "; // new Line
								
						_result = _result + "\n" + textWords[i] + " ";
					}					
					else
					{
						_result = _result + textWords[i] + " ";			
						_tempString += " ";
					}			
				}		
				mesh.text = _result;			
			}
			}			
	}
	
	/// <summary>
	/// Same fitting as GetTextToMatchCollider, applied to the given text without an XML lookup.
	/// </summary>
	public void GetTextToMatchColliderNoXML(string plainText , TextMesh mesh)
	{
		string _result = string.Empty;
		string _tempString = string.Empty;
		string text = plainText;	
		string[] textWords = text.Split(new char[]{' '});
		
		mesh.text = text;
		int tryOut=0;
		while((!IsTextInsideMesh(mesh)) && (tryOut < 100))
		{
			tryOut++;
			if(currentLanguage == SuportedLanguages.JA || currentLanguage == SuportedLanguages.ZH)
			{
				_result = string.Empty;
				_tempString = string.Empty;
				
				for(int i=0; i < text.Length;i++)
				{
					_tempString += text[i];				
					
					mesh.text = _tempString;
					
					Vector3 objectEulerAngles = mesh.transform.eulerAngles;
					
					mesh.transform.eulerAngles = new Vector3(0, 0, 0);
					
					float meshWith = mesh.renderer.bounds.size.x;
					
					mesh.transform.eulerAngles = objectEulerAngles;
					
					if (meshWith > mesh.gameObject.collider.bounds.size.x)
					{
						_tempString =  text[i] + ""; // new Line
						
						_result = _result + "\n" + text[i];
					}					
					else
					{
						_result = _result + text[i] + "";			
					}			
				}		
				mesh.text = _result;			
			}
			else
			{
			    _tempString = string.Empty;
				_result = string.Empty;
			
				for (int i=0; i<textWords.Length;i++)
				{
				
					_tempString += textWords[i];
				
					mesh.text = _tempString;
					
					Vector3 objectEulerAngles = mesh.transform.eulerAngles;
				
					mesh.transform.eulerAngles = new Vector3(0, 0, 0);
					float meshWith = mesh.renderer.bounds.size.x;
					mesh.transform.eulerAngles = objectEulerAngles;
				
					if (meshWith > mesh.gameObject.collider.bounds.size.x)
				    {
						_tempString =  textWords[i] + " "; // new Line
								
						_result = _result + "\n" + textWords[i] + " ";
					}					
					else
					{
						_result = _result + textWords[i] + " ";			
						_tempString += " ";
					}			
				}		
				mesh.text = _result;			
			}
			}			
	}
	
	/// <summary>
	/// fontFamily[0] is used for EN and fontFamily[1] for every other language, so non-EN text
	/// needs two entries; with defaultMaterial false the mesh keeps its current material.
	/// sizeOfText -1 scales the existing characterSize, so repeated calls compound any factor other
	/// than 1, and width 0 turns wrapping off. Wrapping matches GetTextToMatchWidth, and a final
	/// loop shrinks characterSize until the text is no wider than the collider.
	/// </summary>
	public void GetTextWithFormatedMesh(string stringId , TextMesh mesh , Font[] fontFamily, float sizeOfText = -1, float width = 0, bool defaultMaterial = true)
	{
		if(currentLanguage == SuportedLanguages.EN)
		{
			mesh.font = fontFamily[0];
			if(defaultMaterial)
			{
				mesh.gameObject.renderer.material = fontFamily[0].material;
			}
			else
			{
				
			}
		}
		else
		{
			mesh.font = fontFamily[1];
			if(defaultMaterial)
			{
			   mesh.gameObject.renderer.material = fontFamily[1].material;
			}
			else
			{
				
			}
		}
		
		if(sizeOfText == -1)
		{
		     mesh.characterSize = mesh.characterSize * languageSizeAdjustment[(int)currentLanguage];
		}
		else
		{
			mesh.characterSize = sizeOfText * languageSizeAdjustment[(int)currentLanguage];
		}
		
		if(width != 0)
		{
			if(currentLanguage == SuportedLanguages.JA || currentLanguage == SuportedLanguages.ZH)
			{
				string _result = string.Empty;
				string _tempString = string.Empty;
				string text = GetText(stringId);			
				for(int i=0; i < text.Length;i++)
				{
					_tempString += text[i];	
					mesh.text = _tempString;
					
					Vector3 objectEulerAngles = mesh.transform.eulerAngles;				
					mesh.transform.eulerAngles = new Vector3(0, 0, 0);			
					float meshWith = mesh.renderer.bounds.size.x;					
					mesh.transform.eulerAngles = objectEulerAngles;
					
					if (meshWith > width)
					{
						_tempString =  text[i] + "";
						
						_result = _result + "\n" + text[i];
					}					
					else
					{
						_result = _result + text[i] + "";
					}			
				}		
				
				mesh.text = _result;			
			}
			else
			{
				#region Western Language Characters
				string _result = string.Empty;
				string _tempString = string.Empty;
				string text = GetText(stringId);	
				string[] textWords = text.Split(new char[]{' '});
			
				for (int i=0; i<textWords.Length;i++)
				{
					_tempString += textWords[i];
					mesh.text = _tempString;
					
					Vector3 objectEulerAngles = mesh.transform.eulerAngles;				
					mesh.transform.eulerAngles = new Vector3(0, 0, 0);					
					float meshWith = mesh.renderer.bounds.size.x;				
					mesh.transform.eulerAngles = objectEulerAngles;
					
					if (meshWith > width)
				    {
						_tempString =  textWords[i] + " ";
								
						_result = _result + "\n" + textWords[i] + " ";
					}					
					else
					{
						_result = _result + textWords[i] + " ";
					}			
				}		
				
				mesh.text = _result;	
				#endregion			
			}
		}
		else
		{

			 mesh.text =  GetText(stringId);
		}
		
		if(mesh.gameObject.collider)
		{
			// Only width is checked here, not height as in IsTextInsideMesh.
			while(mesh.renderer.bounds.size.x > mesh.gameObject.collider.bounds.size.x )
			{
				mesh.characterSize -= 0.001f;
			}
		}
	}

	/// <summary>
	/// Returns whether the rendered text fits inside the collider's bounds in both width and
	/// height. Whenever it does not, it also shrinks characterSize by 0.001, so callers loop on it
	/// to shrink step by step. A mesh with no collider counts as fitting.
	/// </summary>
	private bool IsTextInsideMesh(TextMesh mesh)
	{
		if(mesh.gameObject.collider)
		{
			if(mesh.renderer.bounds.size.x > mesh.gameObject.collider.bounds.size.x )
			{
				mesh.characterSize -= 0.001f;
				return false;
			}
			else
			if(mesh.renderer.bounds.size.y > mesh.gameObject.collider.bounds.size.y )
			{
				mesh.characterSize -= 0.001f;
				return false;
			}
			else
			{
				return true;
			}
		}
		else
		{
			return true;
		}
	}
	
	/// <summary>
	/// Works like GetTextWithFormatedMesh but with one font: both branches assign the same font and
	/// its material, so the language changes only the size factor and the wrapping mode.
	/// </summary>
	public void  GetTextWithFormatedMeshLanguageChecker (  string stringId , TextMesh mesh , Font fontFamily,  float sizeOfText = -1, float width = 0 )
	{
		if(currentLanguage == SuportedLanguages.EN)
		{
			mesh.font = fontFamily;
			mesh.gameObject.renderer.material = fontFamily.material;
		}
		else
		{
			mesh.font = fontFamily;
			mesh.gameObject.renderer.material = fontFamily.material;
		}
		
		if(sizeOfText == -1)
		{
		     mesh.characterSize = mesh.characterSize * languageSizeAdjustment[(int)currentLanguage];
		}
		else
		{
			mesh.characterSize = sizeOfText * languageSizeAdjustment[(int)currentLanguage];
		}
		
		if(width != 0)
		{
			if(currentLanguage == SuportedLanguages.JA || currentLanguage == SuportedLanguages.ZH)
			{
				string _result = string.Empty;
				string _tempString = string.Empty;
				string text = GetText(stringId);			
				for(int i=0; i < text.Length;i++)
				{
					_tempString += text[i];	
					mesh.text = _tempString;
					
					Vector3 objectEulerAngles = mesh.transform.eulerAngles;				
					mesh.transform.eulerAngles = new Vector3(0, 0, 0);			
					float meshWith = mesh.renderer.bounds.size.x;					
					mesh.transform.eulerAngles = objectEulerAngles;
					
					if (meshWith > width)
					{
						_tempString =  text[i] + "";
						
						_result = _result + "\n" + text[i];
					}					
					else
					{
						_result = _result + text[i] + "";
					}			
				}		
				
				mesh.text = _result;			
			}
			else
			{
				#region Western Language Characters
				string _result = string.Empty;
				string _tempString = string.Empty;
				string text = GetText(stringId);	
				string[] textWords = text.Split(new char[]{' '});
			
				for (int i=0; i<textWords.Length;i++)
				{
					_tempString += textWords[i];
					mesh.text = _tempString;
					
					Vector3 objectEulerAngles = mesh.transform.eulerAngles;				
					mesh.transform.eulerAngles = new Vector3(0, 0, 0);					
					float meshWith = mesh.renderer.bounds.size.x;				
					mesh.transform.eulerAngles = objectEulerAngles;
					
					if (meshWith > width)
				    {
						_tempString =  textWords[i] + " ";
								
						_result = _result + "\n" + textWords[i] + " ";
					}					
					else
					{
						_result = _result + textWords[i] + " ";
					}			
				}		
				
				mesh.text = _result;	
				#endregion			
			}
		}
		else
		{

			 mesh.text =  GetText(stringId);
		}
		
		if(mesh.gameObject.collider)
		{
			while(mesh.renderer.bounds.size.x > mesh.gameObject.collider.bounds.size.x )
			{
				mesh.characterSize -= 0.001f;
			}
		}
	}
}
