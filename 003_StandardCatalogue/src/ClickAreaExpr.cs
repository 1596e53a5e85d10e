/*
 * Holds a clickable rectangle, tied to a language and a control name, that leads to a URL. Size
 * and Location wrap the four integer fields, so setting either one overwrites two backing values.
 */
using System.Drawing;

namespace StandardCatalogue {
   public class ClickAreaExpr 
   {
      public string Language { get; set; }
      public string Control { get; set; }
      public string URL { get; set; }
      public int PosX { get; set; }
      public int PosY { get; set; }
      public int SizeX { get; set; }
      public int SizeY { get; set; }

      /// <summary>
      /// Each read builds a new struct, so changing the returned Width leaves SizeX unchanged;
      /// assign a whole Size instead.
      /// </summary>
      public Size Size 
      {
         get
         { return new Size(SizeX, SizeY); }
         set
         {
            SizeX = value.Width;
            SizeY = value.Height;
         }
      }
      public Point Location 
      {
         get
         { return new Point(PosX, PosY); }
         set
         { 
            PosX = value.X; 
            PosY = value.Y;
         }
      }
   }
}
