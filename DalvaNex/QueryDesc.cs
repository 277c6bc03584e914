/*
 * Plain holder for a type, a string, a colour and a favourite flag.
 */
using System;
using System.Drawing;

namespace DalvaNex
{
  public class QueryDesc
  {
    public Type T { get; set; }
    public string Q { get; set; }
    public Color C { get; set; }
    public bool Favorite { get; set; }
  }
}
