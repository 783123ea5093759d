using UnityEngine;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(InputField))]
public class NickNameInput : MonoBehaviour {
	private InputField m_input;

	// Use this for initialization
	void Start () {
		m_input = GetComponent<InputField>();
		m_input.onValidateInput += delegate(string input, int charIndex, char addedChar) {
			return MyValidate(addedChar);
		};
	}
	/// <summary>
	/// 检测输入是否在规定的范围内
	/// <remark>
	/// 可以使用字母，数字，下划线和汉字，不可以使用特殊的字符
	/// </remark>
	/// </summary>
	/// <returns><c>true</c>, if code was checked, <c>false</c> otherwise.</returns>
	/// <param name="code">Code.</param>
	private bool CheckCode(int code)
	{
		//数字
		if(code >= 48 && code <= 57 )
		{
			return true;
		}
		//大写字符
		if(code >= 65 && code <= 90 )
		{
			return true;
		}
		//下划线
		if(code == 95)
		{
			return true;
		}
		//小写字符
		if(code >= 97 && code <= 122 )
		{
			return true;
		}
		//汉字
		if(code >= 19968 && code <= 40869 )
		{
			// Unicode 0x4E00 to 0x9FA5, the CJK unified ideographs; other scripts, spaces and
			// symbols fall through to false.
			return true;
		}
		return false;
	}

	private char MyValidate(char charToValidate)
	{
		//不符合规定的字符，返回空字符
		int code = Convert.ToInt32(charToValidate);
		if(!CheckCode(code))
		{
			// Unity's InputField drops a character when onValidateInput returns '\0', so rejected
			// input is never inserted.
			charToValidate = (char)0;
		}
		return charToValidate;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
