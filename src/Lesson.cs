/*
 * Plain data holder for one lesson row: its number within the chapter, its name and the Resource
 * string taken from the query's sixth column.
 */
using UnityEngine;
public class Lesson
{
  private string _name;
  private int _lessonNumber;
  private string _resource;
  
  public string Name
  {
    get{
      return _name;
    }
    set{
      _name = value;
    }
  }

  public int LessonNumber
  {
    get{
      return _lessonNumber;
    }
    set{
      _lessonNumber = value;
    }
  }

  public string Resource
  {
    get{
      return _resource;
    }
    set{
      _resource = value;
    }
  }
}
