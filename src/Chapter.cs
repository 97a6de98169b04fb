/*
 * Plain data holder for one chapter read from the database: its number, title, description and the
 * lessons grouped under it, filled in by ContentController's chapter query.
 */
using System.Collections.Generic;
using UnityEngine;
public class Chapter
{
  private string _title;
  private string _description;
  private int _chapterNumber;
  private List<Lesson> _lessonList;
  public string Title
  {
    get{
      return _title;
    }
    set{
      _title = value;
    }
  }
  public string Description
  {
    get{
      return _description;
    }
    set{
      _description = value;
    }
  }
  public int ChapterNumber
  {
    get{
      return _chapterNumber;
    }
    set{
      _chapterNumber = value;
    }
  }
  public List<Lesson> lessonList
  {
    get{
      return _lessonList;
    }
    set{
      _lessonList = value;
    }
  }
}
