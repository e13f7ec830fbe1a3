/*
 * Builds a fixed tutorial setup in memory and hands it out through DB. The constructor fills one
 * root Database with an int "remain", string entries that name an item for each "grid" key, and a
 * "next" item. It then adds twenty child databases through CreateSubDB: "step1" to "step19" plus
 * "step12.1". Every step draws its keys from one shared set: delay, dialog, dialogtext,
 * dialogimage, piece, forcex/forcey, freeplay, highlightx/highlighty and dropx/dropy. All values
 * are constants, so every new Tutorial holds the same content.
 */
using UnityEngine;
using LitJson;

internal class Tutorial
{
    /// <summary>
    /// The field initializer runs before the constructor body, so db already exists when the
    /// AddEntry and CreateSubDB calls below run. Each Tutorial instance gets its own Database.
    /// </summary>
    private Database db = new Database();

    public Tutorial()
    {
        // General
        db.AddIntEntry("remain", 75);
        
        // Each key is "grid" plus two digits, and every digit used here is between 0 and 5. Keys
        // that are not listed have no entry at all. No key contains the digit 3 or 4 as its first
        // digit.
        db.AddStringEntry("grid10", "ITEM_GRASS");
        db.AddStringEntry("grid30", "ITEM_BUSH");
        db.AddStringEntry("grid50", "ITEM_TREE");

        db.AddStringEntry("grid21", "ITEM_BUSH");
        db.AddStringEntry("grid51", "ITEM_HUT");

        db.AddStringEntry("grid02", "ITEM_ROCK");
        db.AddStringEntry("grid12", "ITEM_BUSH");
        db.AddStringEntry("grid22", "ITEM_GRASS");
        db.AddStringEntry("grid52", "ITEM_BUSH");

        db.AddStringEntry("grid03", "ITEM_BUSH");
        db.AddStringEntry("grid13", "ITEM_TREE");
        db.AddStringEntry("grid04", "ITEM_GRASS");
        db.AddStringEntry("grid14", "ITEM_GRASS");
        db.AddStringEntry("grid24", "ITEM_TOMBSTONE");
        db.AddStringEntry("grid54", "ITEM_GRASS");

        db.AddStringEntry("grid15", "ITEM_GRASS");
        db.AddStringEntry("grid25", "ITEM_BUSH");
        db.AddStringEntry("grid55", "ITEM_GRASS");

        // "next" is stored on the root beside the grid keys, not inside any step.
        db.AddStringEntry("next", "ITEM_GRASS");


        // Tutorial
        Database step1 = db.CreateSubDB("step1");
        // Each step is a child Database stored under its own key on the root, so its entries stay
        // apart from the board entries above. Here the delay is a float, 0.2f.
        step1.AddFloatEntry("delay", 0.2f);
        step1.AddStringEntry("dialog", "Standard");
        // Only step1 adds a "dialogtitle" next to its "dialogtext".
        step1.AddStringEntry("dialogtext", "TutorialWelcome");
        step1.AddStringEntry("dialogtitle", "TutorialWelcomeTitle");
        step1.AddStringEntry("dialogimage", "Welcome");

        Database step2 = db.CreateSubDB("step2");
        // The forcex and forcey values in the steps below stay between 0 and 5, the same range as
        // the digits in the grid keys.
        step2.AddIntEntry("forcex", 3);
        step2.AddIntEntry("forcey", 2);
        step2.AddFloatEntry("delay", 0.2f);
        // The dialog values used are Standard, CenterUp, RightUp, RightDown, LeftDown, LeftUp,
        // Store1 and Store2.
        step2.AddStringEntry("dialog", "CenterUp");
        step2.AddStringEntry("dialogtext", "TutorialOpenSquare");
        step2.AddStringEntry("dialogimage", "ITEM_GRASS");
        step2.AddStringEntry("piece", "ITEM_GRASS");

        Database step3 = db.CreateSubDB("step3");
        step3.AddIntEntry("forcex", 4);
        step3.AddIntEntry("forcey", 2);
        // The int literal 2 converts implicitly to 2.0f, so this entry is still stored through
        // AddFloatEntry.
        step3.AddFloatEntry("delay", 2);
        step3.AddStringEntry("dialog", "RightUp");
        step3.AddStringEntry("dialogtext", "TutorialMatch3");
        step3.AddStringEntry("dialogimage", "ITEM_GRASS");
        step3.AddStringEntry("piece", "ITEM_GRASS");

        Database step4 = db.CreateSubDB("step4");
        step4.AddFloatEntry("delay", 0.2f);
        step4.AddStringEntry("dialog", "Standard");
        step4.AddStringEntry("dialogtext", "TutorialLastObject");
        step4.AddStringEntry("dialogimage", "ITEM_BUSH");

        Database step5 = db.CreateSubDB("step5");
        step5.AddFloatEntry("delay", 0.2f);
        step5.AddStringEntry("dialog", "Standard");
        step5.AddStringEntry("dialogtext", "TutorialGrassBush");
        step5.AddStringEntry("dialogimage", "ITEM_BUSH");

        Database step6 = db.CreateSubDB("step6");
        step6.AddIntEntry("forcex", 5);
        step6.AddIntEntry("forcey", 3);
        step6.AddFloatEntry("delay", 2.5f);
        step6.AddStringEntry("dialog", "RightDown");
        step6.AddStringEntry("dialogtext", "TutorialDoubleCombo");
        step6.AddStringEntry("dialogimage", "ITEM_TREE");
        step6.AddStringEntry("piece", "ITEM_GRASS");

        Database step7 = db.CreateSubDB("step7");
        step7.AddIntEntry("forcex", 0);
        step7.AddIntEntry("forcey", 5);
        step7.AddFloatEntry("delay", 0.2f);
        step7.AddStringEntry("dialog", "LeftDown");
        step7.AddStringEntry("dialogtext", "TutorialMatch4");
        step7.AddStringEntry("dialogimage", "ITEM_BUSH2");
        step7.AddStringEntry("piece", "ITEM_GRASS");


        Database step8 = db.CreateSubDB("step8");
        step8.AddIntEntry("forcex", 1);
        step8.AddIntEntry("forcey", 1);
        step8.AddFloatEntry("delay", 0.2f);
        step8.AddStringEntry("dialog", "LeftUp");
        step8.AddStringEntry("dialogtext", "TutorialBears");
        step8.AddStringEntry("dialogimage", "ITEM_BEAR");
        step8.AddStringEntry("piece", "ITEM_BEAR");

        Database step9 = db.CreateSubDB("step9");
        step9.AddIntEntry("forcex", 1);
        step9.AddIntEntry("forcey", 1);
        // step9 is the only step with highlightx and highlighty, here 0 and 1. It has them
        // together with forcex 1 and forcey 1.
        step9.AddIntEntry("highlightx", 0);
        step9.AddIntEntry("highlighty", 1);
        step9.AddFloatEntry("delay", 0.2f);
        step9.AddStringEntry("dialog", "LeftUp");
        step9.AddStringEntry("dialogtext", "TutorialTrapBear");
        step9.AddStringEntry("dialogimage", "ITEM_BEAR");
        step9.AddStringEntry("piece", "ITEM_GRASS");

        Database step10 = db.CreateSubDB("step10");
        step10.AddIntEntry("forcex", 1);
        step10.AddIntEntry("forcey", 5);
        step10.AddFloatEntry("delay", 0.2f);
        step10.AddStringEntry("dialog", "LeftDown");
        step10.AddStringEntry("dialogtext", "TutorialChurch1");
        step10.AddStringEntry("dialogimage", "ITEM_BEAR");
        step10.AddStringEntry("piece", "ITEM_BEAR");

        Database step11 = db.CreateSubDB("step11");
        step11.AddIntEntry("forcex", 1);
        step11.AddIntEntry("forcey", 5);
        step11.AddFloatEntry("delay", 0.2f);
        step11.AddStringEntry("dialog", "LeftDown");
        step11.AddStringEntry("dialogtext", "TutorialChurch2");
        step11.AddStringEntry("dialogimage", "ITEM_CHURCH");
        step11.AddStringEntry("piece", "ITEM_BEAR");

        Database step12 = db.CreateSubDB("step12");
        step12.AddIntEntry("forcex", 1);
        step12.AddIntEntry("forcey", 5);
        step12.AddFloatEntry("delay", 0.2f);
        step12.AddStringEntry("dialog", "LeftDown");
        step12.AddStringEntry("dialogtext", "TutorialChurch3");
        step12.AddStringEntry("dialogimage", "ITEM_CHURCH");
        step12.AddStringEntry("piece", "ITEM_GRASS");

        // The key "step12.1" contains a dot. C# identifiers cannot contain a dot, so the local
        // variable uses an underscore instead.
        Database step12_1 = db.CreateSubDB("step12.1");
        // "freeplay" appears only on steps 12.1, 13, 14, 16 and 18, with the values 8, 5, 5, 3 and
        // 3.
        step12_1.AddIntEntry("freeplay", 8);
        step12_1.AddFloatEntry("delay", 0.2f);
        step12_1.AddStringEntry("dialog", "Standard");
        step12_1.AddStringEntry("dialogtext", "TutorialPlayFree");
        step12_1.AddStringEntry("dialogimage", "ITEM_BUSH");
        step12_1.AddStringEntry("piece", "ITEM_GRASS");

        Database step13 = db.CreateSubDB("step13");
        step13.AddIntEntry("freeplay", 5);
        step13.AddFloatEntry("delay", 2);
        step13.AddStringEntry("dialog", "Standard");
        step13.AddStringEntry("dialogtext", "TutorialCrystals");
        step13.AddStringEntry("dialogimage", "ITEM_CRYSTAL");
        step13.AddStringEntry("piece", "ITEM_CRYSTAL");

        Database step14 = db.CreateSubDB("step14");
        step14.AddIntEntry("freeplay", 5);
        // step14 is the only step that sets freeplay and forcex/forcey together, with a forced
        // position of 0, 0.
        step14.AddIntEntry("forcex", 0);
        step14.AddIntEntry("forcey", 0);
        step14.AddFloatEntry("delay", 2);
        step14.AddStringEntry("dialog", "LeftUp");
        step14.AddStringEntry("dialogtext", "TutorialStash");
        step14.AddStringEntry("dialogimage", "Stash");
        step14.AddStringEntry("piece", "ITEM_HUT");

        Database step15 = db.CreateSubDB("step15");
        // This delay goes through AddIntEntry with the value 0, so its stored type is int. Every
        // other step that sets a delay uses AddFloatEntry.
        step15.AddIntEntry("delay", 0);
        step15.AddStringEntry("dialog", "Store1");
        step15.AddStringEntry("dialogtext", "TutorialStore1");
        step15.AddStringEntry("dialogimage", "Store");

        Database step16 = db.CreateSubDB("step16");
        step16.AddIntEntry("freeplay", 3);
        step16.AddFloatEntry("delay", 3);
        step16.AddStringEntry("dialog", "Store2");
        step16.AddStringEntry("dialogtext", "TutorialStore2");
        step16.AddStringEntry("dialogimage", "ITEM_BUSH");
        step16.AddStringEntry("piece", "ITEM_GRASS");

        Database step17 = db.CreateSubDB("step17");
        // step17 is the only step with dropx and dropy, both 2. It also sets forcex 0 and forcey
        // 2.
        step17.AddIntEntry("dropx", 2);
        step17.AddIntEntry("dropy", 2);
        step17.AddIntEntry("forcex", 0);
        step17.AddIntEntry("forcey", 2);
        step17.AddFloatEntry("delay", 0.2f);
        step17.AddStringEntry("dialog", "LeftUp");
        step17.AddStringEntry("dialogtext", "TutorialBots");
        step17.AddStringEntry("dialogimage", "ITEM_BOMB");
        step17.AddStringEntry("piece", "ITEM_BOMB");

        Database step18 = db.CreateSubDB("step18");
        // step18 holds only freeplay and piece. It has no delay and no dialog entries.
        step18.AddIntEntry("freeplay", 3);
        step18.AddStringEntry("piece", "ITEM_BUSH");

        Database step19 = db.CreateSubDB("step19");
        // Like steps 1, 4, 5 and 15, step19 sets no "piece" entry.
        step19.AddFloatEntry("delay", 0.2f);
        step19.AddStringEntry("dialog", "Standard");
        step19.AddStringEntry("dialogtext", "TutorialFinal");
        step19.AddStringEntry("dialogimage", "ITEM_CASTLE");
    }

    /// <summary>
    /// The getter returns the db field itself, and there is no setter. Anything a caller adds
    /// through the returned Database lands in the same object this Tutorial built.
    /// </summary>
    public Database DB
    {
        get { return db; }
    }
}
