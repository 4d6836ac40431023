/*
 * Collects bytes written one at a time into a memory stream and returns them all as one array.
 */
using UnityEngine;
using System.IO; // MemoryStream & BinaryWriter


public class ByteArray  {
	
   MemoryStream stream;
   BinaryWriter writer;
   
   public ByteArray () {
      stream = new MemoryStream ();
      writer = new BinaryWriter (stream);
   }
   
   public virtual void writeByte (byte  value) {
      writer.Write (value);
   }
   
   public virtual byte[] GetAllBytes () {
      byte[] bytes = new byte[stream.Length];	
      // Rewinds before reading so the whole stream is copied. The read leaves the position at the
      // end, so later writes still append.
      stream.Position = 0;
      stream.Read (bytes, 0, bytes.Length);
      return bytes;
   }
}
