/*
 * Holds one index row's display text and lesson number, built by ContentView.generateItems.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class Item
{
  public string name;
  public int orderNmb;
}
