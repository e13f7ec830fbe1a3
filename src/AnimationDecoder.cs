/*
 * Decodes an animation packed in a TextAsset's bytes. The constructor reads a header of 32-bit
 * ints (width, height, frame count, then each frame's byte offset), and DecodeFrame unpacks one
 * frame's pixels into a caller's Color32 array.
 */
using UnityEngine;

public class AnimationDecoder {

  private byte[] animationStream;
  private int[] frameList;
  public AnimationDecoder(TextAsset stream) {
    int offset = 0;
    animationStream = stream.bytes;
    Width = BytesToInt(ref offset);
    Height = BytesToInt(ref offset);
    int count = BytesToInt(ref offset);
    frameList = new int[count];
    for (int i = 0; i < count; i++) {
      frameList[i] = BytesToInt(ref offset);
    }
  }

  public int Width { get; set; }
  public int Height { get; set; }

  /// <summary>
  /// Reads four bytes little-endian and advances offset by 4; bytes 10 00 00 00 give 16.
  /// </summary>
  private int BytesToInt(ref int offset) {
    int result = animationStream[offset];
    result = result | (animationStream[offset + 1] << 8);
    result = result | (animationStream[offset + 2] << 16);
    result = result | (animationStream[offset + 3] << 24);
    offset += 4;
    return result;
  }

  public bool DecodeFrame(int frameNumber, ref Color32[] textureBits, int texWidth) {
    int size = Width * Height;
    if (textureBits.Length < size) {
      return false; //insure size of external array is appropriate
    }

    int currOffset = frameList[frameNumber];
    //this code will break if the width of the texture is not == actual width.
    for (int y = 0; y < Height; y++) {
      int pixel = y * texWidth;
      for (int x = 0; x < Width; x++) {
        // Each pixel starts with its alpha byte. A zero alpha takes one byte and leaves the
        // array's old rgb, while a nonzero alpha is followed by r, g and b bytes.
        textureBits[pixel].a = animationStream[currOffset];
        if (animationStream[currOffset] > 0) {
          textureBits[pixel].r = animationStream[currOffset + 1];
          textureBits[pixel].g = animationStream[currOffset + 2];
          textureBits[pixel].b = animationStream[currOffset + 3];
          currOffset+=3;
        } 
        currOffset++;
        pixel++;
      }
    }
    return true;
  }
} 
