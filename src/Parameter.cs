/// <summary>
/// Pair of strings that GameDBM binds as one named parameter on a database command, Name as key and
/// Value as text.
/// </summary>
public class Parameter {

    private string _name;
    private string _value;

    public Parameter(string name, string value) {
        _name = name;
        _value = value;
    }

    public string Name {
        get { return _name; }
        set { _name = value; }
    }

    public string Value {
        get { return _value; }
        set { _value = value; }
    }
}
