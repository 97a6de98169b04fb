/*
 * Plain data holder for a language's numeric id, name and code; LanguageSettings numbers English
 * as 1 and Spanish as 2.
 */
using System.Data.Common;

public class Language {

	protected int _language;
	protected string _name;
	protected string _code;

    public enum LanguageSettings : int{
		English = 1,
		Spanish = 2
	}

	public int language{
		get { return _language; }
		set { _language = value; }
	}

	public string name{
		get { return _name; }
		set { _name = value; }
	}

	public string code{
		get { return _code; }
		set { _code = value; }
	}
}
