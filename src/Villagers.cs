/*
 * Moves one figure around the game grid, either a person tied to a house or a pet animal tied to
 * an owner, as a per-frame state machine keyed on currentAction. Setup picks an animation context
 * and a sprite scale. After that, Update does the per-frame work: it advances the sprite clip,
 * places the object from grid coordinates, removes the figure when its house changes, and
 * dispatches to the idle, walking, talking and home handlers. VillagerToPoint plans movement as a
 * list of grid waypoints, which VillagerWalking consumes one at a time through VillagerMoveTo.
 * Conversations are coordinated through static fields shared by every instance, and most timers
 * are absolute deadlines on Time.timeSinceLevelLoad.
 */
using System;
using UnityEngine;

class Villagers : MonoBehaviour
{
  /// <summary>
  /// States of the figure's behaviour. Update's switch decides which of these run per-frame logic;
  /// the Animal values are only used as clip choices in SetAnimation.
  /// </summary>
  public enum Action
  {
    Idle,
    Walk,
    Talk,
    Listen,
    Run,
    Scared,
    ScaredRun,
    Celebrate,
    Fidget,
    LookLeftRight,
    OutOfHome,
    GoHome,
    InsideHome,
    Remove,
    WaitingToTalk,
    GoToTalk,
    WaitBeforeScared,
    AnimalHop,
    AnimalRoll,
    AnimalSniff
  }

    public bool IsAnimal { get { return isAnimal; } }

    /// <summary>
    /// Clip playback rate; ProcessFrame advances one frame each time s_FrameInterval (1/30 s) has
    /// passed.
    /// </summary>
    const float s_FrameRate = 30.0f;
    const float s_FrameInterval = 1.0f / s_FrameRate;
    AnimationController.AnimationContext context;
    /// <summary>
    /// int.MaxValue means no frame has been applied yet, so the next SetAnimationFrame(0) is never
    /// skipped as a repeat.
    /// </summary>
    int lastFrame = int.MaxValue;
    bool isAnimal;
    /// <summary>
    /// Set only for animals in SetupAnimal; VillagerFollowOwner reads the owner's current waypoint.
    /// </summary>
    Villagers owner;

  /// <summary>
  /// Position in grid units; Update converts it to a screen position through GameGrid.GetGridPos.
  /// </summary>
  public Vector2 current = Vector2.zero;
  Vector2 currentSpeed = Vector2.zero;
  public Vector2 home = Vector2.zero;
  /// <summary>
  /// During a walk this holds the current waypoint, because VillagerMoveTo overwrites the final
  /// target that VillagerToPoint stored.
  /// </summary>
  public Vector2 dest = Vector2.zero;
  float destSpeed;
  public float OffsetZ;

  public float OffsetX = 1.0f;
  public float OffsetY = 1.0f;

  /*  Accounts for steps needed to be taken to reach position.
      AKA down, left, right.
      Path: (dest - current)
      e.g. (0, -1) indicates walk straight over, then straight down
  */
  public Vector2[] steps = new Vector2[50];
  /// <summary>
  /// Number of valid waypoints in steps. The array holds 50, and each planned leg adds one entry
  /// per whole grid unit.
  /// </summary>
  public int totalSteps; // # of ints in array
  /// <summary>
  /// Index of the next waypoint to start; VillagerWalking advances it each time a waypoint is
  /// reached.
  /// </summary>
  public int currentStep;

    /// <summary>
    /// Frame range of the playing clip, with the end exclusive; endAnimation 0 means no clip is
    /// running and frame stays fixed.
    /// </summary>
    int startAnimation, endAnimation;
    int frame;
    float lastFrameTime;
    /** View tweakables */
    public float timer = 0;
    /// <summary>
    /// Absolute deadline compared against Time.timeSinceLevelLoad by the idle, inside-home,
    /// talking, waiting and scared states.
    /// </summary>
    public float currentTime;

  /** Speaking */
  static int lastMediumTalk, lastLongTalk;
  /// <summary>
  /// Shared by all villagers and measured on Time.time, so a new conversation can start at most
  /// once every 30 seconds across the whole grid.
  /// </summary>
  static float lastTalkTime;
  static AudioMgr.ID[] mediumTalkList = { 
                                          AudioMgr.ID.PERSON_1_MEDIUM_1, 
                                          AudioMgr.ID.PERSON_1_MEDIUM_2, 
                                          AudioMgr.ID.PERSON_1_MEDIUM_3,
                                          AudioMgr.ID.PERSON_1_MEDIUM_4,
                                          AudioMgr.ID.PERSON_1_MEDIUM_5,
                                          AudioMgr.ID.PERSON_1_MEDIUM_6
                                        };
  static AudioMgr.ID[] longTalkList = {    AudioMgr.ID.PERSON_1_LONG_1, 
                                      AudioMgr.ID.PERSON_1_LONG_2    };

  VillagerSpeechBubble speechBubble;

  /// <summary>
  /// Only one villager at a time can wait for a partner (wantsToTalk) and only one can walk toward
  /// it (goingToTalk); VillagerIdleTalkers clears both.
  /// </summary>
  public static Villagers wantsToTalk = null;
  public static Villagers goingToTalk = null;
  public Action currentAction;
  /// <summary>
  /// ProcessFrame resets this to Idle when a clip finishes.
  /// </summary>
  public Action currentClip; // Last action animation played on

  /// <summary>
  /// Conversation partner, set on both sides by VillagerTalkTo.
  /// </summary>
  Villagers talkingTo;
  /// <summary>
  /// Reset for both partners when they meet. VillagerTalking uses it so that each partner gets at
  /// least one turn before the 60% continuation rule applies.
  /// </summary>
  bool hasTalkedThisConversation;

  /* End of Views tweakables */
  bool scared;

    /// <summary>
    /// Compared each frame with the piece on the home cell; any mismatch triggers removal.
    /// </summary>
    GamePieces.ID houseType;
    public GamePieces.ID animalType;
    
    /// <summary>
    /// When false, Update moves the sprite off screen to x = 1000 and VillagerScaredGoHome ignores
    /// the figure.
    /// </summary>
    bool visible = false;

    /// <summary>
    /// Prepares a person who starts inside the house at (x, y) and first comes out 1.5 to 5 seconds
    /// after the call.
    /// </summary>
    public void SetupVillagers(GamePieces.ID house, float x, float y)
    {
        isAnimal = false;
        houseType = house;
        AllocContext();

        currentAction = Action.InsideHome;
        scared = false;
        // Coordinates are truncated to the cell, then lifted 0.3 in y; home keeps that lifted
        // point, so the removal check in Update truncates it back to the same cell.
        current = new Vector2((int)x, (int)y);
        current.y += 0.3f;
        home = current;
        currentSpeed.x = 0;
        currentSpeed.y = 0;
        // Plans a throwaway path; it is not walked, because InsideHome never reaches
        // VillagerWalking and VillagerOutOfHome plans a fresh path.
        VillagerToPoint(5, 5, 1);

        lastFrame = int.MaxValue;

        timer = Time.timeSinceLevelLoad + GameState.RandRange(1.5f, 5);
        SetAnimationFrame(0);
        visible = false;

        transform.localScale = new Vector3(12, 30f, 1);
    }


    /// <summary>
    /// Prepares an animal: species picks the animation and scale, and any unlisted species falls to
    /// the cat through the default label.
    /// </summary>
    public void SetupAnimal(GamePieces.ID house, float x, float y, GamePieces.ID animal, Villagers owner)
    {
        isAnimal = true;
        this.owner = owner;
        houseType = house;
        animalType = animal;

        switch (animal)
        {
            default:
            case GamePieces.ID.ITEM_CAT:
                context = AnimationController.Instance.CreateAnimation(AnimationController.ID.Cat);
                transform.localScale = new Vector3(12.5f, 12f, 1);
                break;
            case GamePieces.ID.ITEM_DOG:
                context = AnimationController.Instance.CreateAnimation(AnimationController.ID.Dog);
                transform.localScale = new Vector3(12.5f, 12f, 1);
                break;
            case GamePieces.ID.ITEM_HORSE:
                context = AnimationController.Instance.CreateAnimation(AnimationController.ID.Horse);
                transform.localScale = new Vector3(16.5f, 16f, 1);
                break;
            case GamePieces.ID.ITEM_HORSEARMOUR:
                context = AnimationController.Instance.CreateAnimation(AnimationController.ID.HorseArmour);
                transform.localScale = new Vector3(16.5f, 16f, 1);
                break;
            case GamePieces.ID.ITEM_PIG:
                context = AnimationController.Instance.CreateAnimation(AnimationController.ID.Pig);
                transform.localScale = new Vector3(12.5f, 12f, 1);
                break;
        }

        // OffsetY starts at 1.0, so a single call leaves 0.7. Start runs before the first Update
        // and sets 0.5 on a five-row grid, which replaces this value if setup ran first.
        OffsetY -= 0.3f; // Slightly adjust render Y-space for centering the scaled-up sprite
        currentAction = Action.InsideHome;
        scared = false;
        current = new Vector2((int)x, (int)y);
        home = current;
        currentSpeed.x = 0;
        currentSpeed.y = 0;
        VillagerToPoint(5, 5, 1);

        lastFrame = int.MaxValue;

        timer = Time.timeSinceLevelLoad + GameState.RandRange(1.5f, 5);
        SetAnimationFrame(0);
        visible = false;
    }


    /// <summary>
    /// Applies one frame of the context's atlas to the shared material. Repeats and a missing
    /// context are ignored.
    /// </summary>
    public void SetAnimationFrame(int frameNumber)
    {
        if (frameNumber == lastFrame || context == null)
            return;

        lastFrame = frameNumber;

        context.DecodeFrame(frameNumber);

        GetComponent<Renderer>().sharedMaterial = context.mat;

        // Each frameList entry is used as a rectangle whose width and height fields hold far
        // edges: the offset is (x, y) and the scale is the difference between the far edges and
        // (x, y).
        GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(
            context.frameList[frameNumber].x,
            context.frameList[frameNumber].y);

        GetComponent<Renderer>().sharedMaterial.mainTextureScale = new Vector2(
            context.frameList[frameNumber].width - context.frameList[frameNumber].x,
            context.frameList[frameNumber].height - context.frameList[frameNumber].y);
    }

    /// <summary>
    /// Called once per Update. It advances one frame per interval and, when a clip reaches its
    /// exclusive end, drops back to frame 0 and marks the clip Idle.
    /// </summary>
    public void ProcessFrame()
    {
        if ((endAnimation != 0) && (Time.time > lastFrameTime + s_FrameInterval))
        {
            frame++;
            // Example: the animal idle StartAnimation(1, 1) shows frame 1, then after one interval
            // frame becomes 2, which is at least 1, so it resets to frame 0 with no clip.
            if (frame >= endAnimation)
            {
                frame = 0;
                startAnimation = 0;
                endAnimation = 0;
                currentClip = Action.Idle;
            }
            lastFrameTime = Time.time;       
        }

        SetAnimationFrame(frame);
    }



  /// <summary>
  /// Snaps current to its half-unit corner. On each axis where that corner lies farther from dest
  /// than current does, it steps the corner one unit toward dest.
  /// </summary>
  public Vector2 ClosestCornerInRightDirection(Vector3 current, Vector3 dest)
  {
    Vector2 v = CoordToCorner(current);

    // Example: current.y 2.3 snaps to 2.5; with dest.y 0 the corner is 2.5 away against 2.3 for
    // current, so v.y becomes 1.5.
    if (Mathf.Abs(dest.y - v.y) > Mathf.Abs(current.y - dest.y))
    {
        if (dest.y < v.y)
            --v.y;
        else
            ++v.y;
    }

    if (Mathf.Abs(dest.x - v.x) > Mathf.Abs(current.x - dest.x))
    {
        if (dest.x < v.x)
            --v.x;
        else
            ++v.x;
    }

    return v;
  }

  public Vector2 CoordToCorner(Vector2 p)
  {
    p.x = CoordToCornerX(p.x);
    p.y = CoordToCornerY(p.y);

    return p;
  }

  /// <summary>
  /// Maps x to the half point of its own cell: 2.3 and 2.7 both give 2.5. Exact half values are
  /// returned unchanged.
  /// </summary>
  public float CoordToCornerX(float x)
  {
    if (x == ((int)x + 0.5f))
      return x;
    else
      return (Mathf.Round(x - 0.5f) + 0.5f);
  }

  /// <summary>
  /// Unlike X, this rounds y itself, so 2.3 maps to 2.5 but 2.7 maps to 3.5.
  /// </summary>
  public float CoordToCornerY(float y)
  {
    if (y == ((int)y + 0.5f))
      return y;
    else
      return (Mathf.Round(y) + 0.5f);
  }

    /// <summary>
    /// Starts a clip at its first frame and restarts the frame timer. End 0 gives a single static
    /// frame.
    /// </summary>
    public void StartAnimation(int start, int end)
    {
        startAnimation = start;
        endAnimation = end;
        frame = startAnimation;
        lastFrameTime = Time.time;

        SetAnimationFrame(frame);
    }

  /// <summary>
  /// Rebuilds steps as an axis-aligned path to (x, y) and starts the first leg. It moves in whole
  /// units along y first, then along x, and finally snaps to the exact target.
  /// </summary>
  private void VillagerToPoint(float x, float y, float speed)
  {
    
    dest.x = x;
    dest.y = y;
    destSpeed = speed;


    Vector2 v = current;
    Vector2 closest = ClosestCornerInRightDirection(current, dest);
    totalSteps = 0;
    Vector2 cornerDest = CoordToCorner(dest);

    // A target within one unit skips the detour to a corner and heads straight for the corner
    // grid.
    Vector2 diff = v - dest;
    if (diff.magnitude > 1.0f)
    {
      // Move to closest corner in the right direction
      while (v.x != closest.x || v.y != closest.y)
      {
        if (v.y != closest.y)
          v.y = closest.y;
        else
          v.x = closest.x;

        steps[totalSteps++] = v;
      }
    }

    // Move toward dest
    while ((v - cornerDest).magnitude >= 1.0f)
    {
      if (v.y != cornerDest.y)
      {
          // A gap smaller than a unit is closed in one move, so y always lands exactly on
          // cornerDest.y before x moves.
          if (Mathf.Abs(v.y - cornerDest.y) >= 1.0f)
          {
              if (v.y < cornerDest.y)
                  ++v.y;
              else
                  --v.y;
          }
          else
              v.y = cornerDest.y;
      }
      else
      {
        // x steps toward dest.x rather than cornerDest.x, clamping so it never passes the target.
        if (v.x != dest.x)
        {
          if (v.x < dest.x)
          {
            ++v.x;
            if (v.x > dest.x)
              v.x = dest.x;
          }
          else
          {
            --v.x;
            if (v.x < dest.x)
              v.x = dest.x;
          }
        }
      }
      steps[totalSteps++] = v;
    }

    // Final waypoints land exactly on the target when it is not a corner point, adjusting x before
    // y.
    if (v.x != dest.x)
    {
      v.x = dest.x;
      steps[totalSteps++] = v;
    }
    if (v.y != dest.y)
    {
      v.y = dest.y;
      steps[totalSteps++] = v;
    }

    // Waypoint 0 becomes the active leg here; VillagerWalking takes the remaining ones from index
    // 1.
    currentStep = 0;
    VillagerMoveTo(steps[currentStep].x, steps[currentStep].y, destSpeed);
    ++currentStep;
  }

  /// <summary>
  /// Starts a single straight leg toward (x, y) at the given speed. Only the upper grid bounds are
  /// clamped, so negative targets, such as those used by VillagerRemove, pass through.
  /// </summary>
  private void VillagerMoveTo(float x, float y, float speed)
  {
    if (x > GameGrid.Instance.Width)
        x = GameGrid.Instance.Width;
    if (y > GameGrid.Instance.Height)
        y = GameGrid.Instance.Height;

    dest.x = x;
    dest.y = y;
    destSpeed = speed;

    float dist = (current - new Vector2(x, y)).magnitude;

    // A zero-length leg leaves currentSpeed as it was; VillagerWalking then treats the leg as
    // already reached.
    if (dist > 0)
    {
        float curAngle = Mathf.Atan2(dest.y - current.y, dest.x - current.x);
        // A purely vertical leg sets only the y speed.
        if (dest.x == current.x)
        {
            if (dest.y > current.y)
                currentSpeed.y = speed;
            else
                currentSpeed.y = -speed;
        }
        else
        {
            currentSpeed.x = speed * Mathf.Cos(curAngle);
            currentSpeed.y = speed * Mathf.Sin(curAngle);
        }
    }

    // Keeps the sign of localScale.x opposite to the x speed, so the animal sprite turns when its
    // direction changes; a zero x speed leaves it unchanged.
    if (isAnimal)
    {
        // Flip the sprite if our X speed is going in the opposite direction
        if (currentSpeed.x * transform.localScale.x > 0)
            transform.localScale = Vector3.Scale(transform.localScale, new Vector3(-1, 1, 1));
    }
  }

    /// <summary>
    /// Maps an action to a clip range in the figure's atlas; every range's end is exclusive. People
    /// idle and walk on static frame 0, and animals on the short range starting at 1.
    /// </summary>
    public void SetAnimation(Action id)
    {
        if (!isAnimal)
        {
            switch (id)
            {
                case Action.Idle:
                case Action.Walk:
                default:
                    StartAnimation(0, 0);
                    break;
                case Action.Talk:
                    StartAnimation(1, 44);
                    break;
                case Action.LookLeftRight:
                    StartAnimation(45, 85);
                    break;
                case Action.Scared:
                    StartAnimation(86, 112);
                    break;
                case Action.ScaredRun:
                    StartAnimation(113, 130);
                    break;
                case Action.Celebrate:
                    StartAnimation(131, 199);
                    break;
                case Action.Fidget:
                    StartAnimation(200, 263);
                    break;
            }
        }
        else
        {
            switch (id)
            {
                case Action.Idle:
                case Action.Walk:
                default:
                    StartAnimation(1, 1);
                    break;
                case Action.AnimalHop:
                    PlayAnimalHopAudio();
                    StartAnimation(2, 20);
                    break;
                case Action.AnimalRoll:
                    PlayAnimalRollAudio();
                    StartAnimation(23, 68);
                    break;
                case Action.AnimalSniff:
                    PlayAnimalSniffAudio();
                    StartAnimation(70, 172);
                    break;
            }
        }
        // animationStart sets the phase of the walking bob that Update adds to the position.
        currentClip = id;

        animationStart = Time.time;
    }

    /// <summary>
    /// Sound cues tied to the animal clips; species without a case, and horse armour in every case,
    /// play nothing.
    /// </summary>
    public void PlayAnimalHopAudio()
    {
        switch (animalType)
        {
            case GamePieces.ID.ITEM_CAT: GameAudio.PlaySoundFX(AudioMgr.ID.ANIMAL_CAT1, 0.5f); break;
            case GamePieces.ID.ITEM_DOG: GameAudio.PlaySoundFX(AudioMgr.ID.ANIMAL_DOG2, 0.5f); break;
            case GamePieces.ID.ITEM_HORSE: GameAudio.PlaySoundFX(AudioMgr.ID.ANIMAL_HORSE2, 0.5f); break;
            case GamePieces.ID.ITEM_PIG: GameAudio.PlaySoundFX(AudioMgr.ID.ANIMAL_PIG1, 0.5f); break;
        }
    }

    public void PlayAnimalRollAudio()
    {
        switch (animalType)
        {
            case GamePieces.ID.ITEM_CAT: break;
            case GamePieces.ID.ITEM_DOG: GameAudio.PlaySoundFX(AudioMgr.ID.ANIMAL_DOG1, 0.5f); break;
            case GamePieces.ID.ITEM_HORSE: GameAudio.PlaySoundFX(AudioMgr.ID.ANIMAL_HORSE1, 0.5f); break;
            case GamePieces.ID.ITEM_PIG: GameAudio.PlaySoundFX(AudioMgr.ID.ANIMAL_PIG2, 0.5f); break;
        }
    }

    public void PlayAnimalSniffAudio()
    {
        switch (animalType)
        {
            case GamePieces.ID.ITEM_CAT: break;
            case GamePieces.ID.ITEM_DOG: break;
            case GamePieces.ID.ITEM_HORSE: GameAudio.PlaySoundFX(AudioMgr.ID.ANIMAL_HORSE3, 1f); break;
            case GamePieces.ID.ITEM_PIG: GameAudio.PlaySoundFX(AudioMgr.ID.ANIMAL_PIG3, 1f); break;
        }
    }

  /// <summary>
  /// Picks a random x near the current one: 1 unit back to 1.5 ahead for people, 2 back to 2.5
  /// ahead for animals, bounded by 0 and Width - 1.
  /// </summary>
  private float GetNextX(float x)
  {
    float min = x - (isAnimal ? 2.0f : 1.0f);
    if (min < 0)
        min = 0;

    float max = Mathf.Min(x + (isAnimal ? 2.5f : 1.5f), GameGrid.Instance.Width-1);
    // The value is drawn between double the bounds and then halved, so the result still lies
    // between min and max; the caller snaps it with CoordToCornerX.
    return (GameState.RandRange(2.0f * min, 2.0f * max))/2.0f;
  }

  /// <summary>
  /// Same window as GetNextX, bounded by Height - 1, drawn directly between min and max.
  /// </summary>
  private float GetNextY(float y)
  {
    float min = y - (isAnimal ? 2.0f : 1.0f);
    if (min < 0)
        min = 0;
    float max = Mathf.Min(y + (isAnimal ? 2.5f : 1.5f), GameGrid.Instance.Height-1);

    return (GameState.RandRange(1.0f * min, 1.0f * max))/1.0f;
  }

    float animationStart;

    /// <summary>
    /// Creates the person's animation from the house type, choosing the man or woman variant about
    /// half the time. A house type not listed leaves context as it was.
    /// </summary>
    private void AllocContext()
    {
        switch (houseType)
        {
            case GamePieces.ID.ITEM_HUT: 
            case GamePieces.ID.ITEM_HOUSE2:
            case GamePieces.ID.ITEM_HOUSE:
            case GamePieces.ID.ITEM_HUT2:
                context = AnimationController.Instance.CreateAnimation(GameState.RandRange(0, 99) < 50 ? AnimationController.ID.Man : AnimationController.ID.Woman);
                break;
            case GamePieces.ID.ITEM_CATHEDRAL:
            case GamePieces.ID.ITEM_CHURCH:
                context = AnimationController.Instance.CreateAnimation(AnimationController.ID.Priest);
                break;
            case GamePieces.ID.ITEM_MANSION:
            case GamePieces.ID.ITEM_MANSION2:
                context = AnimationController.Instance.CreateAnimation(GameState.RandRange(0, 99) < 50 ? AnimationController.ID.MansionMan : AnimationController.ID.MansionWoman);
                break;
            case GamePieces.ID.ITEM_FLOATINGCASTLE2:
            case GamePieces.ID.ITEM_CASTLE2:
            case GamePieces.ID.ITEM_FLOATINGCASTLE:
            case GamePieces.ID.ITEM_CASTLE:
            case GamePieces.ID.ITEM_TRIPLECASTLE:
                context = AnimationController.Instance.CreateAnimation(GameState.RandRange(0, 99) < 50 ? AnimationController.ID.King : AnimationController.ID.Queen);
                break;
        }
    }

  /// <summary>
  /// Brings a person out of the house: it reallocates the animation if the context is null, puts
  /// the figure at home and walks it to the nearest corner row.
  /// </summary>
  private void VillagerOutOfHome()
  {
      if (context == null)
          AllocContext();

      visible = true;

    scared = false;
    current = home;
    currentAction = Action.OutOfHome;

    // Example: home.y 2.3 becomes 2.5, so the first walk is a short step onto the corner grid.
    VillagerToPoint(home.x, CoordToCornerY(home.y), 1);
    
    SetAnimation(Action.Walk);
  }

  /// <summary>
  /// Walks home with the given clip. VillagerWalking turns arrival into InsideHome, or into Idle
  /// for animals.
  /// </summary>
  public void VillagerGoHome(Action animation, float speed)
  {
    VillagerToPoint(home.x, home.y, speed);
    steps[totalSteps++] = home;
    SetAnimation(animation);
    currentAction = Action.GoHome;

    HideSpeechBubble();

  }

  /// <summary>
  /// Starts the scared sequence for a visible person who is out: WaitBeforeScared for delay
  /// seconds, then Scared for 0.86 s, then a run home at speed 1.5. Repeated calls while scared are
  /// ignored.
  /// </summary>
  public void VillagerScaredGoHome(float delay)
  {
    if (isAnimal)
        return;
    if (currentAction == Action.Remove || currentAction == Action.InsideHome || scared)
      return;

    if (!visible)
        return;

    // Leaving a pending conversation releases both talk slots, so other villagers can start a new
    // one.
    if (this == wantsToTalk || this == goingToTalk)
      VillagerIdleTalkers();

    HideSpeechBubble();

    currentAction = Action.WaitBeforeScared;
    timer = Time.timeSinceLevelLoad + delay;
    scared = true;
  }

  /// <summary>
  /// Walks toward the owner's active waypoint but stops 0.4 units short of it along the line from
  /// this figure.
  /// </summary>
  public void VillagerFollowOwner()
  {
      if (owner == null)
          return;

      Vector2 pos = owner.dest;
      pos -= (pos - current).normalized * 0.4f;
      currentAction = Action.Walk;
      SetAnimation(Action.Walk);
      VillagerToPoint(pos.x, pos.y, 1);
  }

  public void VillagerLittleJump()
  {
  }

  /// <summary>
  /// Cancels the pending conversation: each slot holder returns to Idle and waits 0.8 to 2 seconds.
  /// </summary>
  public void VillagerIdleTalkers()
  {
	  if (wantsToTalk != null)
	  {
	    wantsToTalk.currentAction = Action.Idle;
	    wantsToTalk.timer = Time.timeSinceLevelLoad + GameState.RandRange(0.8f, 2f);
	    wantsToTalk.SetAnimation(Action.Idle);
	    wantsToTalk = null;
	  }

	  if (goingToTalk != null)
	  {
	    goingToTalk.currentAction = Action.Idle;
	    goingToTalk.timer = Time.timeSinceLevelLoad + GameState.RandRange(0.8f, 2f);
	    goingToTalk.SetAnimation(Action.Idle);
	    goingToTalk = null;
	  }
  }

  /// <summary>
  /// Plays a random speech clip and returns its length in seconds, so the talker's timer matches
  /// the audio. About 90% of picks are medium clips and the rest long ones; the loops avoid
  /// repeating the previous pick in each list.
  /// </summary>
  public float VillagerGetTalkTime()
  {
	  if (GameState.RandRange(0, 99) < 90)
	  {
	    int talk = lastMediumTalk;
	    while (talk == lastMediumTalk)
	      talk = GameState.RandRange(0, mediumTalkList.Length - 1);

	    GameAudio.PlaySoundFX(mediumTalkList[talk], 0.7f);
	    lastMediumTalk = talk;
	    return GameAudio.s_GameAudio.GetAudioClip(mediumTalkList[talk]).length;
	  }
	  else
	  {
	    int talk = lastLongTalk;
	    while (talk == lastLongTalk)
	      talk = GameState.RandRange(0, longTalkList.Length - 1);

	    GameAudio.PlaySoundFX(longTalkList[talk], 0.7f);
	    lastLongTalk = talk;
	    return GameAudio.s_GameAudio.GetAudioClip(longTalkList[talk]).length;
	  }
  }

  /// <summary>
  /// Advances along the active leg. An axis counts as reached once the position meets or passes the
  /// waypoint in the direction of travel, or whenever that axis speed is zero.
  /// </summary>
  private void VillagerWalking()
  {
      // Example: at speed 1 and 60 frames per second, each frame moves about 0.0083 units.
      Vector2 diff = currentSpeed * Time.deltaTime * 0.5f; // Multiply by 0.5f to account for each block being 2x as big on screen (128x256), where y increments are half as big
      current += diff;


      bool signOfXChanged = false;
      bool signOfYChanged = false;
      if ((currentSpeed.x >= 0 && current.x >= dest.x) || (currentSpeed.x <= 0 && current.x <= dest.x))
      {
          signOfXChanged = true;
          // close to dest now
          current.x = dest.x;
      }
      if ((currentSpeed.y >= 0 && current.y >= dest.y) || (currentSpeed.y <= 0 && current.y <= dest.y))
      {
          signOfYChanged = true;
          // close to dest now
          current.y = dest.y;
      }

      // Only when both axes are reached does the figure start the next waypoint or, at the end of
      // the path, act on its current state.
      if (signOfXChanged && signOfYChanged)
      {
          current = dest;

          if (currentStep < totalSteps)
          {
            VillagerMoveTo(steps[currentStep].x, steps[currentStep].y, destSpeed);
            currentStep++;
          }
          else
          {   
            if (currentAction == Action.Remove)
            {   
                DestroyObject(gameObject);               
            }
            else if (currentAction == Action.GoToTalk)
            {
              // The meeting goes ahead only if the waiter is still waiting and this villager still
              // holds goingToTalk; otherwise both slots are cleared and this villager idles.
              if (wantsToTalk == null || wantsToTalk.currentAction != Action.WaitingToTalk ||
                  goingToTalk != this)
              {
                VillagerIdleTalkers();
                currentAction = Action.Idle;
                timer = Time.timeSinceLevelLoad + GameState.RandRange(0.8f, 2f);
                SetAnimation(Action.Idle);
                return;
              }

              wantsToTalk.hasTalkedThisConversation = false;
              goingToTalk.hasTalkedThisConversation = false;
              VillagerTalkTo(wantsToTalk);
              wantsToTalk = null;
              goingToTalk = null;
            }
            else if (currentAction == Action.GoHome)
            {
                // After a BoomTown game over, a returning figure switches to Remove; the next
                // walking update destroys it because no waypoints remain.
                if (GameGrid.Instance.IsGameOver && GameGrid.Instance.GamePlayStyle == GameGrid.PlayStyle.BoomTown)
                    currentAction = Action.Remove;
                else
                {
                    // Animals never go inside: they idle at home for 3 to 6 seconds and keep their
                    // animation.
                    if (isAnimal)
                    {
                        timer = Time.timeSinceLevelLoad + GameState.RandRange(3.0f, 6.0f);
                        currentAction = Action.Idle;
                        SetAnimation(Action.Idle);
                        return;
                    }

                    currentAction = Action.InsideHome;
                }

                // The context is released while the person is inside; VillagerOutOfHome
                // reallocates it if it is null.
                AnimationController.Instance.ReleaseAnimation(ref context);
                bool wasScared = scared;
		        scared = false;
		        SetAnimation(Action.Idle);
		        visible = false;
		        if (wasScared)
		            timer = Time.timeSinceLevelLoad + GameState.RandRange(10, 20);
		        else
		            timer = Time.timeSinceLevelLoad + GameState.RandRange(3, 6);
            }
            else
            {
              currentAction = Action.Idle;
              // adding some wait time here
              timer = Time.timeSinceLevelLoad + GameState.RandRange(0.8f, 2f);
              SetAnimation(Action.Idle);
            }
          }
      }
  }

  /// <summary>
  /// Makes a new decision once the timer expires. The checks run in order: start waiting to talk,
  /// walk to a waiter, go home with a 5% chance, then a weighted random choice.
  /// </summary>
  private void VillagerIdle()
  {
    if (timer > Time.timeSinceLevelLoad)
      return;

    // Needs no pending waiter, a 20% roll and 30 seconds since the last talk anywhere on the grid.
    if (!isAnimal && wantsToTalk == null && GameState.RandRange(0, 99) < 20 && lastTalkTime + 30.0f < Time.time)
    {
        lastTalkTime = Time.time;

        if( goingToTalk != null )
        {
            goingToTalk.currentAction = Action.Idle;
            // This is an absolute time like the other timers, so once the level has run 10 seconds
            // that villager decides again on its next idle update.
            goingToTalk.timer = 10;
            goingToTalk = null;
        }

      currentAction = Action.WaitingToTalk;
      // With no one coming by then, the waiter gives up.
      timer = Time.timeSinceLevelLoad + GameState.RandRange(180, 450);
      wantsToTalk = this;
      SetAnimation(Action.Idle);
    }
    else if (!isAnimal && wantsToTalk != null && goingToTalk == null)
    {
        lastTalkTime = Time.time;

        // Claims the approach slot and walks to a point 0.3 units beside the waiter, on the side
        // facing this villager.
        goingToTalk = this;
      currentAction = Action.GoToTalk;

      float x2;

      if (wantsToTalk.current.x > this.current.x)
        x2 = wantsToTalk.current.x - 0.3f;
      else
        x2 = wantsToTalk.current.x + 0.3f;

      float y2 = wantsToTalk.current.y;

      VillagerToPoint(x2, y2, 1);
      
      SetAnimation(Action.Walk);
    }
    else if (!isAnimal && GameState.RandRange(0, 99) < 5)
    {
      VillagerGoHome(Action.Walk, 1);
    }
    else
    {
        // One roll covers every branch. For a dog with an owner, values below 70 follow the owner,
        // 70 to 74 walk and 75 or more play a trick; for everyone else, below 25 idles, below 75
        // walks and the rest fidget.
        int choice = GameState.RandRange(0, 99);
        if (owner != null && animalType == GamePieces.ID.ITEM_DOG && choice < 70)
        {
            VillagerFollowOwner();
        }
      else if (choice < 25)
      {
        currentAction = Action.Idle;
        timer = Time.timeSinceLevelLoad + GameState.RandRange(0.1f, 2);
      }
      else if (choice < 75)
      {
        currentAction = Action.Walk;

        float dx = CoordToCornerX(GetNextX(current.x));
        float dy = CoordToCornerY(GetNextY(current.y));
        VillagerToPoint(dx, dy, 1);
        // Make pathing appear a bit more random

        if (dx != (int)dx)
        {
            // The extra waypoint is appended after the planned path, so the walk ends 0.25 off the
            // corner: about half the time below it, a quarter left, an eighth right, and otherwise
            // exactly on it.
            if (GameState.RandRange(0, 99) < 50)
                steps[totalSteps++] = new Vector2(dx, dy - 0.25f);
            else if (GameState.RandRange(0, 99) < 50)
                steps[totalSteps++] = new Vector2(dx - 0.25f, dy);
            else if (GameState.RandRange(0, 99) < 50)
                steps[totalSteps++] = new Vector2(dx + 0.25f, dy);
        }


        SetAnimation(Action.Walk);
      }
      else
      {
            if (!isAnimal)
            {
          if (GameState.RandRange(0, 100) < 25)
          {
            currentAction = Action.Fidget;
            SetAnimation(Action.Fidget);
          }
          else
          {
            currentAction = Action.LookLeftRight;
            SetAnimation(Action.LookLeftRight);
          }
            }
	        else
	        {
	            // Animal tricks share the Fidget state, so Update returns them to Idle when the
	            // clip ends; horses skip the roll.
	            if (GameState.RandRange(0, 100) < 50)
	            {
	                currentAction = Action.Fidget;
	                SetAnimation(Action.AnimalHop);
	            }
	            else if (GameState.RandRange(0, 100) < 50 && animalType != GamePieces.ID.ITEM_HORSE && animalType != GamePieces.ID.ITEM_HORSEARMOUR)
	            {
	                currentAction = Action.Fidget;
	                SetAnimation(Action.AnimalRoll);
	            }
	            else
	            {
	                currentAction = Action.Fidget;
	                SetAnimation(Action.AnimalSniff);
	            }
	        }
        }
      }
  }

    void OnDestroy()
    {
        if (context != null)
            AnimationController.Instance.ReleaseAnimation(ref context);
    }

  /// <summary>
  /// Removes the figure: a hidden one is destroyed at once, while a visible one walks off the grid
  /// at speed 2 and is destroyed when it arrives.
  /// </summary>
  public void VillagerRemove()
  {
    HideSpeechBubble();

    if (!visible)
    {
        DestroyObject(this.gameObject);
        return;
    }

    int speed = 2;
    if (GameState.IsLandscape)
    {
        // follow the L-shaped pathway that was made when the houses were built
        if (current.y < current.x)
        {
            // The y target of 10 and the x target of 10 are capped at the grid size by
            // VillagerMoveTo; negative x targets are not.
            VillagerMoveTo(current.x, 10, speed);
        }
        else
        {   
            VillagerMoveTo(-5, current.y, speed);
        }
    }
    else
    {
        if (current.y > 4.0f)
        {
            VillagerMoveTo(current.x, 10, speed);
        }
        else if (current.x > 2.5f)
        {
            VillagerMoveTo(10, current.y, speed);
        }
        else
        {
            VillagerMoveTo(-10, current.y, speed);
        }        
    }


    SetAnimation(Action.Walk);
    currentAction = Action.Remove;
    if (talkingTo != null)
    {
      if (talkingTo.currentAction == Action.Talk ||
          talkingTo.currentAction == Action.Walk)
      {
        talkingTo.currentAction = Action.Idle;
        talkingTo.SetAnimation(Action.Idle);
        talkingTo.HideSpeechBubble();
      }
    }

    if (this == wantsToTalk || this == goingToTalk)
      VillagerIdleTalkers();
    // Clearing the path makes arrival at this single leg go straight to the Remove branch in
    // VillagerWalking.
    totalSteps = 0;
	
  }

  /// <summary>
  /// Makes this villager speak to listener: it shows the bubble, plays speech, and sets the
  /// listener to Listen with a deadline one second after the speech ends, so the listener stays
  /// silent until this turn finishes.
  /// </summary>
  private void VillagerTalkTo(Villagers listener)
  {
    hasTalkedThisConversation = true;
    listener.HideSpeechBubble();
    ShowSpeechBubble();

    lastTalkTime = Time.time;
      currentAction = Action.Talk;

    SetAnimation(Action.Talk);

    talkingTo = listener;
    timer = Time.timeSinceLevelLoad + VillagerGetTalkTime();


    listener.HideSpeechBubble();

    listener.currentAction = Action.Listen;
    listener.timer = timer + 1;
    listener.talkingTo = this;
    listener.SetAnimation(Action.Idle);
  }

  /// <summary>
  /// While the speech plays, the talk clip restarts whenever it drops back to frame 0. Afterwards
  /// the listener replies if it has not spoken yet, or with a 60% chance; otherwise both partners
  /// idle.
  /// </summary>
  private void VillagerTalking()
  {
    if (frame == 0)
      SetAnimation(Action.Talk);

    if (Time.timeSinceLevelLoad < timer)
      return;

    HideSpeechBubble();

    if (talkingTo != null && talkingTo.currentAction == Action.Listen)
    {
      if (!talkingTo.hasTalkedThisConversation || GameState.RandRange(0, 99) < 60)
      {
        talkingTo.VillagerTalkTo(this);
        return;
      }
    }

    if (talkingTo != null && talkingTo.currentAction == Action.Listen)
    {
        talkingTo.currentAction = Action.Idle;
    }


    currentAction = Action.Idle;
    SetAnimation(Action.Idle);
  }

  /// <summary>
  /// Replaces any existing bubble with a new instance parented at this figure's origin.
  /// </summary>
  private void ShowSpeechBubble()
  {
    if (speechBubble) {
        DestroyObject( speechBubble.gameObject );
    }

    speechBubble = Instantiate(GameState.Instance.villagerSpeechBubble);
    speechBubble.transform.parent = transform;
    speechBubble.transform.localPosition = Vector3.zero;
  }

  private void HideSpeechBubble()
  {
    if (speechBubble) {
        DestroyObject( speechBubble.gameObject );
    }
  }

    void Start()
    {
        // On a five-row grid the vertical render offset is fixed at 0.5.
        if (GameGrid.Instance.Height == 5)
        {
            OffsetY = 0.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        currentTime = Time.time;
        ProcessFrame();

      // Row depth plus OffsetZ orders overlapping figures; OffsetY is added after the bob.
      Vector3 pos = GameGrid.Instance.GetGridPos(current.x, current.y);
      
      pos.z = GameGrid.Instance.ZDepthForRow(current.y) + OffsetZ;
      if (!visible)
      {
          pos.x = 1000;
      }
      if (isAnimal)
      {
        switch (currentAction)
        {
            case Action.ScaredRun:
            case Action.OutOfHome:
            case Action.GoHome:
            case Action.InsideHome:
            case Action.Remove:
            case Action.Walk:
                // Bob height 0.1 with a period of 0.25 s for animals; the people branch uses 1/3 s
                // and no bob while scared.
                pos.y += 0.1f * Mathf.Abs(Mathf.Sin(Mathf.PI * (Time.time - animationStart) * 4));
                break;
        }
      }
      else
      {
        switch (currentAction)
        {
            case Action.OutOfHome:
            case Action.GoHome:
            case Action.InsideHome:
            case Action.Remove:
            case Action.GoToTalk:
            case Action.Walk:
                if (!scared)
                    pos.y += 0.1f * Mathf.Abs(Mathf.Sin(Mathf.PI * (Time.time - animationStart) * 3));
                break;
        }
      }

      if (isAnimal)
          pos.y -= 0.3f; // Land them on the ground, since their sprites are one tile high

      // While a scared person runs home, the run clip restarts each time it ends, so it loops
      // until arrival.
      if (scared && endAnimation == 0 && currentAction == Action.GoHome)
          SetAnimation(Action.ScaredRun);

        pos.y += OffsetY;
      gameObject.transform.localPosition = pos;

      if (currentAction != Action.Remove)
      {
        // remove when the house has been removed
        GameItem house = GameGrid.Instance.GetPiece((int)home.x, (int)home.y);
        // The home cell is checked each frame; an empty cell, a missing piece or a different piece
        // type sends the figure away.
        bool removed = house == null || house.IsEmpty;
        if (house != null)
          removed |= (house.Piece != houseType);
        
        if (removed) {
            VillagerRemove();
            return;
        }
      }

      switch (currentAction)
      {
        case Action.Idle:
        // A listener runs the idle logic too, but its timer keeps it waiting until the talker has
        // finished.
        case Action.Listen:
          VillagerIdle();
          break;
        case Action.Talk:
          VillagerTalking();
          break;
        case Action.Walk:
        case Action.OutOfHome:
        case Action.GoHome:
        case Action.Remove:
        case Action.GoToTalk:
          VillagerWalking();
          break;
        case Action.InsideHome:
        {
            if (Time.timeSinceLevelLoad >= timer)
                VillagerOutOfHome();
        }
          break;
        case Action.WaitingToTalk:
          if (Time.timeSinceLevelLoad >= timer)
            VillagerIdleTalkers();
          break;
        case Action.Fidget:
        case Action.LookLeftRight:
            // Fidget-style states last exactly as long as their clip.
            if (endAnimation == 0)
            {
                currentAction = Action.Idle;
            }
          break;
        case Action.Scared:
          if (Time.timeSinceLevelLoad >= timer)
          {
            VillagerGoHome(Action.ScaredRun, 1.5f);
            currentAction = Action.GoHome;
          }
          break;
        case Action.WaitBeforeScared:
          if (Time.timeSinceLevelLoad >= timer)
          {
            currentAction = Action.Scared;
            SetAnimation(Action.Scared);
            timer = Time.timeSinceLevelLoad + 0.86f;

            // Picks 0 to 3; RandRange includes its upper bound.
            switch (GameState.RandRange(0, 3))
            {
              case 0: GameAudio.PlaySoundFX(AudioMgr.ID.LITTLEPEOPLE_YELL_03, 1f); break;
              case 1: GameAudio.PlaySoundFX(AudioMgr.ID.LITTLEPEOPLE_YELL_04, 1f); break;
              case 2: GameAudio.PlaySoundFX(AudioMgr.ID.LITTLEPEOPLE_YELL_06, 1f); break;
              case 3: GameAudio.PlaySoundFX(AudioMgr.ID.LITTLEPEOPLE_YELL_08, 1f); break;
              default: Debug.LogError("Unable to play people yell"); break;
            }
          }
          break;
      }

    }

};
