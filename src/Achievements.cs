/*
 * Draws achievement icons from one shared texture atlas by turning each ID into the index of a UV
 * rectangle and passing that rectangle to the inherited AddSprite or AddSpriteRotated. The sixteen
 * rectangles sit in a static array that the first constructor to run fills once, so every instance
 * shares them and PadRect edits reach all instances. None has value 16, one past the last
 * rectangle, and is what FindIDFromName returns when no name matches.
 */
using System;
using UnityEngine;
internal class Achievements : SpriteRender
{
public enum ID
{
ACHIEV_BEARAPOCALYPSE,
ACHIEV_WALKINGONAIR,
ACHIEV_BEARBANE,
ACHIEV_HOLYARCHITECT,
ACHIEV_UPPERUPPERCLASS,
ACHIEV_CACHING,
ACHIEV_QUARTERMILLIONAIRE,
ACHIEV_HOLYPERSON,
ACHIEV_ABOOMINGCENTURY,
ACHIEV_SIXTHSENSE,
ACHIEV_ROYALWELCOME,
ACHIEV_KINGBEFOREDUKES,
ACHIEV_PASSIONATEPLAYER,
ACHIEV_UPPERCLASS,
ACHIEV_TRIPLETOWN,
ACHIEV_SHOWOFF,
None
}
public Achievements(float defaultZ)
{
defZ=defaultZ;
InitializeUVRect();
}
public Achievements()
{
InitializeUVRect();
}
/// <summary>
/// Rectangle i belongs to the ID whose numeric value is i.
/// </summary>
static Rect[] uvRect=new Rect[16];
static bool initRect=false;
void InitializeUVRect()
{
// Later constructors return here, so any padding already applied survives new instances.
if(initRect)
return;
initRect=true;
uvRect[0]=new Rect(0.000000f, 0.000000f, 0.250000f, 0.125000f);
uvRect[1]=new Rect(0.2617188f, 0.000000f, 0.5117188f, 0.125000f);
uvRect[2]=new Rect(0.5234375f, 0.000000f, 0.7734375f, 0.125000f);
uvRect[3]=new Rect(0.000000f, 0.1308594f, 0.250000f, 0.2558594f);
uvRect[4]=new Rect(0.2617188f, 0.1308594f, 0.5117188f, 0.2558594f);
uvRect[5]=new Rect(0.5234375f, 0.1308594f, 0.7734375f, 0.2558594f);
uvRect[6]=new Rect(0.000000f, 0.2617188f, 0.250000f, 0.3867188f);
uvRect[7]=new Rect(0.2617188f, 0.2617188f, 0.5117188f, 0.3867188f);
uvRect[8]=new Rect(0.5234375f, 0.2617188f, 0.7734375f, 0.3867188f);
uvRect[9]=new Rect(0.000000f, 0.3925781f, 0.250000f, 0.5175781f);
uvRect[10]=new Rect(0.2617188f, 0.3925781f, 0.5117188f, 0.5175781f);
uvRect[11]=new Rect(0.5234375f, 0.3925781f, 0.7734375f, 0.5175781f);
uvRect[12]=new Rect(0.000000f, 0.5234375f, 0.250000f, 0.6484375f);
uvRect[13]=new Rect(0.000000f, 0.6542969f, 0.250000f, 0.7792969f);
uvRect[14]=new Rect(0.000000f, 0.7851563f, 0.250000f, 0.9101563f);
uvRect[15]=new Rect(0.2617188f, 0.5234375f, 0.5117188f, 0.6484375f);
}
public static int Length
{
get
{
return uvRect.Length;
}
}
/// <summary>
/// Widens the shared rectangle in place by x on each side and y on top and bottom, for example
/// x=0.01 turns entry 0's xMin 0 and xMax 0.25 into -0.01 and 0.26. Nothing resets the array, so
/// repeated calls add up.
/// </summary>
public static void PadRect(Achievements.ID id, float x, float y)
{
uvRect[(int)id].xMin -=x;
uvRect[(int)id].xMax +=x;
uvRect[(int)id].yMin -=y;
uvRect[(int)id].yMax +=y;
}
public static Rect GetAtlasRect(Achievements.ID id)
{
return uvRect[(int)id];
}
public Rect GetAtlasRect(int index)
{
return uvRect[index];
}
/// <summary>
/// Compares names case-insensitively over indices 0 to Length-1 only, so "achiev_caching" gives
/// ACHIEV_CACHING and None itself is never matched. A null name throws at ToLower.
/// </summary>
public static Achievements.ID FindIDFromName(string name)
{
for(int i=0; i < Length; i++)
{
Achievements.ID id=(Achievements.ID)i;
if(id.ToString().ToLower()==name.ToLower())
return id;
}
return ID.None;
}
/// <summary>
/// Depth used by the overloads without z; the parameterless constructor leaves it at 0.
/// </summary>
private float defZ;
public bool DrawSprite(Achievements.ID id, float x1, float y1, float x2, float y2, float z)
{
// Passes the array element itself by reference, not a copy.
return AddSprite(x1, y1, x2, y2, z, ref uvRect[(int)id]);
}
public bool DrawSprite(Achievements.ID id, float x1, float y1, float x2, float y2)
{
return AddSprite(x1, y1, x2, y2, defZ, ref uvRect[(int)id]);
}
public bool DrawSpriteRotated(Achievements.ID id, float x, float y, float z, float radius, float rotation)
{
return AddSpriteRotated(x, y, z, radius, rotation, ref uvRect[(int)id]);
}
public bool DrawSpriteRotated(Achievements.ID id, float x, float y, float radius, float rotation)
{
return AddSpriteRotated(x, y, defZ, radius, rotation, ref uvRect[(int)id]);
}
public bool DrawSpriteRotated(Achievements.ID id, Vector3 pos, float radius, float rotation)
{
return AddSpriteRotated(pos.x, pos.y, pos.z, radius, rotation, ref uvRect[(int)id]);
}
/// <summary>
/// Index overloads read the same array directly and accept 0 to Length-1.
/// </summary>
public bool DrawSprite(int index, float x1, float y1, float x2, float y2, float z)
{
return AddSprite(x1, y1, x2, y2, z, ref uvRect[index]);
}
public bool DrawSpriteRotated(int index, float x, float y, float z, float radius, float rotation)
{
return AddSpriteRotated(x, y, z, radius, rotation, ref uvRect[index]);
}
public bool DrawSprite(int index, float x1, float y1, float x2, float y2)
{
return AddSprite(x1, y1, x2, y2, defZ, ref uvRect[index]);
}
public bool DrawSpriteRotated(int index, float x, float y, float radius, float rotation)
{
return AddSpriteRotated(x, y, defZ, radius, rotation, ref uvRect[index]);
}
public bool DrawSpriteRotated(int index, Vector3 pos, float radius, float rotation)
{
return AddSpriteRotated(pos.x, pos.y, pos.z, radius, rotation, ref uvRect[index]);
}
}
