/// <summary>
/// Holds a boat's numeric id, model name and back-lever flag behind plain get/set properties; the
/// scenario loader builds one per result row and sets the flag only when the stored value equals 1.
/// </summary>
public class Boat {
    private int _id;
    private string _modelName;
    private bool _backLever;
    
    public Boat(int id, string modelName, bool backLever) {
        this._id = id;
        this._modelName = modelName;
        this._backLever = backLever;
    }

    public int Id
    {
        get
        {
            return this._id;
        }

        set
        {
            this._id = value;
        }
    }

    public string ModelName
    {
        get
        {
            return this._modelName;
        }

        set
        {
            this._modelName = value;
        }
    }

    public bool BackLever
    {
        get
        {
            return this._backLever;
        }

        set
        {
            this._backLever = value;
        }
    }
}
