/// <summary>
/// Builds, in its constructor, one tree of nested Database tables holding the game's tuning data,
/// and hands out the root of that tree through DB. Under the root it creates a base piece table,
/// gamepieces, and two tables made from it by CreateSubDBCloneOf: lakesclassic adds a lake piece,
/// and robinbear retunes its hut and bear and swaps the ninja for a robin bear. It also writes out
/// two more piece tables in full, bearattack and boomtown, plus an eleven-level ranks table and
/// three catalogues: store (with its group1 and debug groups) and store_boomtown. Each entry in
/// these tables is a child table named by a key such as item_grass and filled with int, float,
/// string or bool entries. String entries such as build refer to other child keys by name, so
/// renaming a key means updating every string that points at it.
/// </summary>
internal class MainDatabase {
    /// <summary>
    /// Root of the whole tree. The field initializer creates it, so it already exists when the
    /// constructor body starts attaching sections to it. DB returns this same field.
    /// </summary>
    private Database db = new Database();
    public MainDatabase() {
        // Base piece table. bearattack and boomtown write their own values and never read this
        // table, so a change here does not reach them. lakesclassic and robinbear name gamepieces
        // as the source of their clone calls.
        Database gamepieces = db.CreateSubDB("gamepieces");
        Database item_grass = gamepieces.CreateSubDB("item_grass");
        // cost and limit are 10 on every piece that has them. In each full table they appear only
        // on grass through house, and item_lake also carries both.
        item_grass.AddIntEntry("cost", 10);
        item_grass.AddIntEntry("limit", 10);
        // Scores climb along the build chain: 5 here, 20 for bush, 100 for tree, 500 for hut, 1500
        // for house, 5000 for mansion, 20000 for castle, 100000 for floating castle and 500000 for
        // triple castle.
        item_grass.AddIntEntry("score", 5);

        // The spawn numbers in gamepieces are 200 for grass, 50 for bush, 6 for tree, 2 for hut, 0
        // for house, 50 for bear, 5 for ninja, 8 for crystal and 8 for bomb, which makes 329 in
        // all. Grass holds 200 of those 329, roughly 61%.
        item_grass.AddIntEntry("spawn", 200);
        // Pieces that can appear at the start carry start_distribution and max_at_start together,
        // here 20 and 10. House sets both to 0. Pieces with neither key, such as mansion, have no
        // start values in this table.
        item_grass.AddIntEntry("start_distribution", 20);
        item_grass.AddIntEntry("max_at_start", 10);

        // This is 3 on every piece that has the key, in all three full tables, except
        // item_floatingcastle at 4 and item_triplecastle at 100.
        item_grass.AddIntEntry("match_to_upgrade", 3);
        // combosound runs from 1 to 5. Along the chain it rises: 1 for grass and bush, 2 for tree,
        // 3 for hut, 4 for house, and 5 for mansion, castle and floating castle. The side pieces
        // use 1 for tombstone, church and rock, 4 for mountain and 5 for cathedral.
        item_grass.AddIntEntry("combosound", 1);
        // This is 0 here. In gamepieces the pieces with a later start_at_round are crystal at 10,
        // bear at 15, hut and bomb at 20, and ninja at 150.
        item_grass.AddIntEntry("start_at_round", 0);
        item_grass.AddStringEntry("build", "item_bush");
        // Most placement strings are Placement followed by the piece name. item_bomb uses
        // PlacementBot and item_robinbear uses PlacementRobin. Tombstone, church, cathedral, the
        // two treasures, rock, mountain, castle and the castles above it have no placement entry.
        item_grass.AddStringEntry("placement", "PlacementGrass");
        // The debug store reuses these same title strings on its piece entries. The group1 store
        // uses StoreItem-prefixed titles instead, such as StoreItemGrass.
        item_grass.AddStringEntry("title", "ItemGrass");
        // Wherever shadow is set, its value is large. Treasure, large treasure, rock, mountain,
        // bomb and lake have no shadow entry.
        item_grass.AddStringEntry("shadow", "large");

        // Bush is the second rung, and its build points to item_tree. Its spawn number is a
        // quarter of grass's (50 against 200), and its max_at_start is 6 instead of 10.
        Database item_bush = gamepieces.CreateSubDB("item_bush");
        item_bush.AddIntEntry("cost", 10);
        item_bush.AddIntEntry("limit", 10);
        item_bush.AddIntEntry("score", 20);

        item_bush.AddIntEntry("spawn", 50);
        item_bush.AddIntEntry("start_distribution", 5);
        item_bush.AddIntEntry("max_at_start", 6);

        item_bush.AddIntEntry("match_to_upgrade", 3);
        item_bush.AddIntEntry("combosound", 1);
        item_bush.AddIntEntry("start_at_round", 0);
        item_bush.AddStringEntry("build", "item_tree");
        item_bush.AddStringEntry("placement", "PlacementBush");
        item_bush.AddStringEntry("title", "ItemBush");
        item_bush.AddStringEntry("shadow", "large");

        // Tree is the only piece with a second score entry: score2 is 200, double its score of
        // 100. bearattack and boomtown repeat the same pair.
        Database item_tree = gamepieces.CreateSubDB("item_tree");
        item_tree.AddIntEntry("cost", 10);
        item_tree.AddIntEntry("limit", 10);
        item_tree.AddIntEntry("score", 100);
        item_tree.AddIntEntry("score2", 200);

        item_tree.AddIntEntry("spawn", 6);
        item_tree.AddIntEntry("start_distribution", 3);
        item_tree.AddIntEntry("max_at_start", 4);

        item_tree.AddIntEntry("match_to_upgrade", 3);
        item_tree.AddIntEntry("combosound", 2);
        item_tree.AddIntEntry("start_at_round", 0);
        item_tree.AddStringEntry("build", "item_hut");
        item_tree.AddStringEntry("placement", "PlacementTree");
        item_tree.AddStringEntry("title", "ItemTree");
        item_tree.AddStringEntry("shadow", "large");

        // Hut is the first rung with a non-zero start_at_round (20), yet it still carries start
        // values of 5 and 2. robinbear later replaces those two numbers on the table that
        // CloneSubDBNamed returns for item_hut.
        Database item_hut = gamepieces.CreateSubDB("item_hut");
        item_hut.AddIntEntry("cost", 10);
        item_hut.AddIntEntry("limit", 10);
        item_hut.AddIntEntry("score", 500);

        item_hut.AddIntEntry("spawn", 2);
        item_hut.AddIntEntry("start_distribution", 5);
        item_hut.AddIntEntry("max_at_start", 2);

        item_hut.AddIntEntry("match_to_upgrade", 3);
        item_hut.AddIntEntry("combosound", 3);
        item_hut.AddIntEntry("start_at_round", 20);
        item_hut.AddStringEntry("build", "item_house");
        item_hut.AddStringEntry("placement", "PlacementHut");
        item_hut.AddStringEntry("title", "ItemHut");
        item_hut.AddStringEntry("shadow", "large");

        // House writes spawn, start_distribution and max_at_start as explicit 0 values, while
        // mansion and the pieces above it leave these keys out. In boomtown, house gets 6, 3 and 4
        // instead.
        Database item_house = gamepieces.CreateSubDB("item_house");
        item_house.AddIntEntry("cost", 10);
        item_house.AddIntEntry("limit", 10);
        item_house.AddIntEntry("score", 1500);
        item_house.AddIntEntry("spawn", 0);
        item_house.AddIntEntry("start_distribution", 0);
        item_house.AddIntEntry("max_at_start", 0);
        item_house.AddIntEntry("match_to_upgrade", 3);
        item_house.AddIntEntry("combosound", 4);
        item_house.AddIntEntry("start_at_round", 0);
        item_house.AddStringEntry("build", "item_mansion");
        item_house.AddStringEntry("placement", "PlacementHouse");
        item_house.AddStringEntry("title", "ItemHouse");
        item_house.AddStringEntry("shadow", "large");

        // From mansion upward the entries drop cost, limit, spawn and the start keys, and
        // final_coins appears: 100 for mansion, 200 for castle, 1000 for floating castle and 1500
        // for triple castle.
        Database item_mansion = gamepieces.CreateSubDB("item_mansion");
        item_mansion.AddIntEntry("score", 5000);
        item_mansion.AddIntEntry("match_to_upgrade", 3);
        item_mansion.AddIntEntry("final_coins", 100);
        item_mansion.AddIntEntry("combosound", 5);
        item_mansion.AddStringEntry("build", "item_castle");
        item_mansion.AddStringEntry("placement", "PlacementMansion");
        item_mansion.AddStringEntry("shadow", "large");
        item_mansion.AddStringEntry("title", "ItemMansion");

        // Tombstone starts a separate chain: item_tombstone, then item_church, item_cathedral,
        // item_treasure and item_largetreasure. Its score is 0 and it has no spawn key, so its
        // only numbers for the board are start_distribution 5 and max_at_start 1.
        Database item_tombstone = gamepieces.CreateSubDB("item_tombstone");
        item_tombstone.AddIntEntry("score", 0);
        item_tombstone.AddIntEntry("match_to_upgrade", 3);
        item_tombstone.AddIntEntry("start_distribution", 5);
        item_tombstone.AddIntEntry("max_at_start", 1);
        item_tombstone.AddIntEntry("combosound", 1);
        item_tombstone.AddStringEntry("build", "item_church");
        item_tombstone.AddStringEntry("shadow", "large");
        item_tombstone.AddStringEntry("title", "ItemTombstone");

        Database item_church = gamepieces.CreateSubDB("item_church");
        item_church.AddIntEntry("score", 1000);
        item_church.AddIntEntry("match_to_upgrade", 3);
        item_church.AddIntEntry("combosound", 1);
        item_church.AddStringEntry("build", "item_cathedral");
        item_church.AddStringEntry("shadow", "large");
        item_church.AddStringEntry("title", "ItemChurch");
        
        // Here build and build2 both name item_treasure, and item_treasure likewise points both at
        // item_largetreasure. In each full table these are the only two pieces that have a build2
        // entry.
        Database item_cathedral = gamepieces.CreateSubDB("item_cathedral");
        item_cathedral.AddIntEntry("score", 5000);
        item_cathedral.AddIntEntry("match_to_upgrade", 3);
        item_cathedral.AddIntEntry("combosound", 5);
        item_cathedral.AddStringEntry("build", "item_treasure");
        item_cathedral.AddStringEntry("build2", "item_treasure");
        item_cathedral.AddStringEntry("shadow", "large");
        item_cathedral.AddStringEntry("title", "ItemCathedral");
        
        // In gamepieces, clickcoins appears only on item_treasure (500) and item_largetreasure
        // (1800). Treasure has no combosound. Large treasure has neither build nor
        // match_to_upgrade, so it is the last step of both the tombstone chain and the rock chain.
        Database item_treasure = gamepieces.CreateSubDB("item_treasure");
        item_treasure.AddIntEntry("score", 10000);
        item_treasure.AddIntEntry("clickcoins", 500);
        item_treasure.AddIntEntry("match_to_upgrade", 3);
        item_treasure.AddStringEntry("build", "item_largetreasure");
        item_treasure.AddStringEntry("build2", "item_largetreasure");
        item_treasure.AddStringEntry("title", "ItemTreasure");

        Database item_largetreasure = gamepieces.CreateSubDB("item_largetreasure");
        item_largetreasure.AddIntEntry("score", 50000);
        item_largetreasure.AddIntEntry("clickcoins", 1800);
        item_largetreasure.AddStringEntry("title", "ItemLargeTreasure");
        
        // Rock has no score and no spawn entry, only start values of 5 and 2. It builds into
        // item_mountain, whose build goes straight to item_largetreasure and skips item_treasure.
        Database item_rock = gamepieces.CreateSubDB("item_rock");
        item_rock.AddIntEntry("match_to_upgrade", 3);
        item_rock.AddIntEntry("start_distribution", 5);
        item_rock.AddIntEntry("max_at_start", 2);
        item_rock.AddIntEntry("combosound", 1);
        item_rock.AddStringEntry("build", "item_mountain");
        item_rock.AddStringEntry("title", "ItemRock");

        Database item_mountain = gamepieces.CreateSubDB("item_mountain");
        item_mountain.AddIntEntry("score", 1000);
        item_mountain.AddIntEntry("combosound", 4);
        item_mountain.AddIntEntry("match_to_upgrade", 3);
        item_mountain.AddStringEntry("build", "item_largetreasure");
        item_mountain.AddStringEntry("title", "ItemMountain");

        // On every piece that has it, bombscore is four times score: 80000 = 4 × 20000 here,
        // 400000 = 4 × 100000 for floating castle, 2000000 = 4 × 500000 for triple castle, and
        // 320000 = 4 × 80000 for boomtown's floating castle.
        Database item_castle = gamepieces.CreateSubDB("item_castle");
        item_castle.AddIntEntry("score", 20000);
        item_castle.AddIntEntry("bombscore", 80000);
        item_castle.AddIntEntry("match_to_upgrade", 3);
        item_castle.AddIntEntry("final_coins", 200);
        item_castle.AddIntEntry("combosound", 5);
        item_castle.AddStringEntry("build", "item_floatingcastle");
        item_castle.AddStringEntry("shadow", "large");
        item_castle.AddStringEntry("title", "ItemCastle");
        
        // Needs 4 matches rather than 3, the only piece with that count, and it repeats castle's
        // shadow and combosound 5.
        Database item_floatingcastle = gamepieces.CreateSubDB("item_floatingcastle");
        item_floatingcastle.AddIntEntry("score", 100000);
        item_floatingcastle.AddIntEntry("bombscore", 400000);
        item_floatingcastle.AddIntEntry("match_to_upgrade", 4);
        item_floatingcastle.AddIntEntry("final_coins", 1000);
        item_floatingcastle.AddIntEntry("combosound", 5);
        item_floatingcastle.AddStringEntry("build", "ITEM_TRIPLECASTLE");
        item_floatingcastle.AddStringEntry("shadow", "large");
        item_floatingcastle.AddStringEntry("title", "ItemFloatingCastle");
        
        // Bear, ninja, crystal and bomb have no build or match_to_upgrade entries, so they sit
        // outside every build chain and carry spawn and start_at_round values instead. Of these
        // four, only bear has start values (5 and 1).
        Database item_bear = gamepieces.CreateSubDB("item_bear");
        item_bear.AddIntEntry("spawn", 50);
        item_bear.AddIntEntry("start_distribution", 5);
        item_bear.AddIntEntry("max_at_start", 1);
        item_bear.AddIntEntry("start_at_round", 15);
        item_bear.AddStringEntry("shadow", "large");
        item_bear.AddStringEntry("placement", "PlacementBear");
        item_bear.AddStringEntry("title", "ItemBear");
        
        // At 150, this start_at_round is the latest in gamepieces, far beyond bear's 15. robinbear
        // removes this child and adds item_robinbear in its place.
        Database item_ninja = gamepieces.CreateSubDB("item_ninja");
        item_ninja.AddIntEntry("spawn", 5);
        item_ninja.AddIntEntry("start_at_round", 150);
        item_ninja.AddStringEntry("shadow", "large");
        item_ninja.AddStringEntry("placement", "PlacementNinja");
        item_ninja.AddStringEntry("title", "ItemNinja");
        
        // Of the four pieces outside the build chains, crystal is the only one with a score, which
        // is 10.
        Database item_crystal = gamepieces.CreateSubDB("item_crystal");
        item_crystal.AddIntEntry("score", 10);
        item_crystal.AddIntEntry("spawn", 8);
        item_crystal.AddIntEntry("start_at_round", 10);
        item_crystal.AddStringEntry("shadow", "large");
        item_crystal.AddStringEntry("placement", "PlacementCrystal");
        item_crystal.AddStringEntry("title", "ItemCrystal");
        
        // Among the spawnable pieces, bomb is the only one without a shadow entry. Its placement
        // is PlacementBot, and the store entries keyed item_bomb also use Bot in their titles.
        Database item_bomb = gamepieces.CreateSubDB("item_bomb");
        item_bomb.AddIntEntry("spawn", 8);
        item_bomb.AddIntEntry("start_at_round", 20);
        item_bomb.AddStringEntry("placement", "PlacementBot");
        item_bomb.AddStringEntry("title", "ItemBomb");

        // Triple castle is the top of the castle line. It has no build and no combosound, and its
        // match_to_upgrade of 100 is far above the 3 or 4 used everywhere else.
        Database item_triplecastle = gamepieces.CreateSubDB("item_triplecastle");
        item_triplecastle.AddIntEntry("score", 500000);
        item_triplecastle.AddIntEntry("bombscore", 2000000);
        item_triplecastle.AddIntEntry("final_coins", 1500);
        item_triplecastle.AddIntEntry("match_to_upgrade", 100);
        item_triplecastle.AddStringEntry("shadow", "large");
        item_triplecastle.AddStringEntry("title", "ItemTripleCastle");
        //DEFINE CLASSICLAKES
        Database lakesclassic = db.CreateSubDBCloneOf(gamepieces, "lakesclassic");
        // lakesclassic is made only after every gamepieces child above has been added, so new
        // gamepieces children belong above that call to exist when it runs. item_lake is the only
        // child this code adds to lakesclassic. Its score is 0, its spawn is 25 and both start
        // values are 0, and it has no build, so it takes part in no build chain.
        Database item_lake = lakesclassic.CreateSubDB("item_lake");
        item_lake.AddIntEntry("cost", 10);
        item_lake.AddIntEntry("limit", 10);
        item_lake.AddIntEntry("score", 0);
        item_lake.AddIntEntry("spawn", 25);
        item_lake.AddIntEntry("start_distribution", 0);
        item_lake.AddIntEntry("max_at_start", 0);
        item_lake.AddIntEntry("start_at_round", 0);

        item_lake.AddStringEntry("placement", "PlacementLake");
        item_lake.AddStringEntry("title", "ItemLake");
        //END DEFINE CLASSICLAKES

        //DEFINE ANIMALKINGDOM
        Database robinbear = db.CreateSubDBCloneOf(gamepieces, "robinbear");
        // CloneSubDBNamed is called on robinbear with the gamepieces key item_hut, and the two
        // replacements that follow act on the table it returns. They change start_distribution
        // from 5 to 40 and max_at_start from 2 to 5. The hut definition in gamepieces already
        // holds both keys, which is why these calls use Replace rather than Add.
        Database item_hutKingdom = robinbear.CloneSubDBNamed("item_hut");
        item_hutKingdom.ReplaceIntEntry("start_distribution", 40);
        item_hutKingdom.ReplaceIntEntry("max_at_start", 5);

        // The bear follows the same pattern. Measured against the gamepieces values, spawn goes
        // from 50 to 40, start_distribution from 5 to 7 and max_at_start from 1 to 2.
        Database item_bearKingdom = robinbear.CloneSubDBNamed("item_bear");
        item_bearKingdom.ReplaceIntEntry("spawn", 40);
        item_bearKingdom.ReplaceIntEntry("start_distribution", 7);
        item_bearKingdom.ReplaceIntEntry("max_at_start", 2);
        
        robinbear.RemoveSubDB("item_ninja");
        // sets the placement, spawn value, and title for robin bear
        // piece is put in place of a ninja
        Database item_robinbear = robinbear.CreateSubDB("item_robinbear");
        // This read happens after the bear's replacements, but start_at_round is not one of the
        // replaced keys. The robin bear therefore follows whatever start round item_bearKingdom
        // holds (the gamepieces bear sets it to 15), so editing that one value moves both pieces.
        // The read must stay after item_bearKingdom is assigned.
        int num = item_bearKingdom.GetIntValue("start_at_round", 0);
        item_robinbear.AddIntEntry("start_at_round", num);
        // Robin bear's spawn of 20 compares with the removed ninja's 5. Its start_distribution of
        // 80 is the largest start number in any table built here.
        item_robinbear.AddIntEntry("spawn", 20);
        item_robinbear.AddIntEntry("start_distribution", 80);
        item_robinbear.AddStringEntry("shadow", "large");
        item_robinbear.AddStringEntry("placement", "PlacementRobin");
        item_robinbear.AddStringEntry("title", "ItemRobin");
        item_robinbear.ReplaceIntEntry("max_at_start", 4);
        //END DEFINE ANIMALKINGDOM

        //DEFINE ATTACKBEAR
        Database bearattack = db.CreateSubDB("bearattack");
        // bearattack is written out key by key instead of being made from gamepieces. Every value
        // matches gamepieces except item_bear's spawn, so any edit to a gamepieces piece has to be
        // repeated here by hand to keep the two tables aligned.
        Database item_grassbearattack = bearattack.CreateSubDB("item_grass");
        item_grassbearattack.AddIntEntry("cost", 10);
        item_grassbearattack.AddIntEntry("limit", 10);
        item_grassbearattack.AddIntEntry("score", 5);

        item_grassbearattack.AddIntEntry("spawn", 200);
        item_grassbearattack.AddIntEntry("start_distribution", 20);
        item_grassbearattack.AddIntEntry("max_at_start", 10);

        item_grassbearattack.AddIntEntry("match_to_upgrade", 3);
        item_grassbearattack.AddIntEntry("combosound", 1);
        item_grassbearattack.AddIntEntry("start_at_round", 0);
        item_grassbearattack.AddStringEntry("build", "item_bush");
        item_grassbearattack.AddStringEntry("placement", "PlacementGrass");
        item_grassbearattack.AddStringEntry("title", "ItemGrass");
        item_grassbearattack.AddStringEntry("shadow", "large");

        Database item_bushbearattack = bearattack.CreateSubDB("item_bush");
        item_bushbearattack.AddIntEntry("cost", 10);
        item_bushbearattack.AddIntEntry("limit", 10);
        item_bushbearattack.AddIntEntry("score", 20);

        item_bushbearattack.AddIntEntry("spawn", 50);
        item_bushbearattack.AddIntEntry("start_distribution", 5);
        item_bushbearattack.AddIntEntry("max_at_start", 6);

        item_bushbearattack.AddIntEntry("match_to_upgrade", 3);
        item_bushbearattack.AddIntEntry("combosound", 1);
        item_bushbearattack.AddIntEntry("start_at_round", 0);
        item_bushbearattack.AddStringEntry("build", "item_tree");
        item_bushbearattack.AddStringEntry("placement", "PlacementBush");
        item_bushbearattack.AddStringEntry("title", "ItemBush");
        item_bushbearattack.AddStringEntry("shadow", "large");

        Database item_treebearattack = bearattack.CreateSubDB("item_tree");
        item_treebearattack.AddIntEntry("cost", 10);
        item_treebearattack.AddIntEntry("limit", 10);
        item_treebearattack.AddIntEntry("score", 100);
        item_treebearattack.AddIntEntry("score2", 200);

        item_treebearattack.AddIntEntry("spawn", 6);
        item_treebearattack.AddIntEntry("start_distribution", 3);
        item_treebearattack.AddIntEntry("max_at_start", 4);

        item_treebearattack.AddIntEntry("match_to_upgrade", 3);
        item_treebearattack.AddIntEntry("combosound", 2);
        item_treebearattack.AddIntEntry("start_at_round", 0);
        item_treebearattack.AddStringEntry("build", "item_hut");
        item_treebearattack.AddStringEntry("placement", "PlacementTree");
        item_treebearattack.AddStringEntry("title", "ItemTree");
        item_treebearattack.AddStringEntry("shadow", "large");

        Database item_hutbearattack = bearattack.CreateSubDB("item_hut");
        item_hutbearattack.AddIntEntry("cost", 10);
        item_hutbearattack.AddIntEntry("limit", 10);
        item_hutbearattack.AddIntEntry("score", 500);

        item_hutbearattack.AddIntEntry("spawn", 2);
        item_hutbearattack.AddIntEntry("start_distribution", 5);
        item_hutbearattack.AddIntEntry("max_at_start", 2);

        item_hutbearattack.AddIntEntry("match_to_upgrade", 3);
        item_hutbearattack.AddIntEntry("combosound", 3);
        item_hutbearattack.AddIntEntry("start_at_round", 20);
        item_hutbearattack.AddStringEntry("build", "item_house");
        item_hutbearattack.AddStringEntry("placement", "PlacementHut");
        item_hutbearattack.AddStringEntry("title", "ItemHut");
        item_hutbearattack.AddStringEntry("shadow", "large");

        Database item_houseBearAttack = bearattack.CreateSubDB("item_house");
        item_houseBearAttack.AddIntEntry("cost", 10);
        item_houseBearAttack.AddIntEntry("limit", 10);
        item_houseBearAttack.AddIntEntry("score", 1500);
        item_houseBearAttack.AddIntEntry("spawn", 0);
        item_houseBearAttack.AddIntEntry("start_distribution", 0);
        item_houseBearAttack.AddIntEntry("max_at_start", 0);
        item_houseBearAttack.AddIntEntry("match_to_upgrade", 3);
        item_houseBearAttack.AddIntEntry("combosound", 4);
        item_houseBearAttack.AddIntEntry("start_at_round", 0);
        item_houseBearAttack.AddStringEntry("build", "item_mansion");
        item_houseBearAttack.AddStringEntry("placement", "PlacementHouse");
        item_houseBearAttack.AddStringEntry("title", "ItemHouse");
        item_houseBearAttack.AddStringEntry("shadow", "large");

        Database item_mansionBearAttack = bearattack.CreateSubDB("item_mansion");
        item_mansionBearAttack.AddIntEntry("score", 5000);
        item_mansionBearAttack.AddIntEntry("match_to_upgrade", 3);
        item_mansionBearAttack.AddIntEntry("final_coins", 100);
        item_mansionBearAttack.AddIntEntry("combosound", 5);
        item_mansionBearAttack.AddStringEntry("build", "item_castle");
        item_mansionBearAttack.AddStringEntry("placement", "PlacementMansion");
        item_mansionBearAttack.AddStringEntry("shadow", "large");
        item_mansionBearAttack.AddStringEntry("title", "ItemMansion");

        Database item_tombstoneBearAttack = bearattack.CreateSubDB("item_tombstone");
        item_tombstoneBearAttack.AddIntEntry("score", 0);
        item_tombstoneBearAttack.AddIntEntry("match_to_upgrade", 3);
        item_tombstoneBearAttack.AddIntEntry("start_distribution", 5);
        item_tombstoneBearAttack.AddIntEntry("max_at_start", 1);
        item_tombstoneBearAttack.AddIntEntry("combosound", 1);
        item_tombstoneBearAttack.AddStringEntry("build", "item_church");
        item_tombstoneBearAttack.AddStringEntry("shadow", "large");
        item_tombstoneBearAttack.AddStringEntry("title", "ItemTombstone");

        Database item_churchBearAttack = bearattack.CreateSubDB("item_church");
        item_churchBearAttack.AddIntEntry("score", 1000);
        item_churchBearAttack.AddIntEntry("match_to_upgrade", 3);
        item_churchBearAttack.AddIntEntry("combosound", 1);
        item_churchBearAttack.AddStringEntry("build", "item_cathedral");
        item_churchBearAttack.AddStringEntry("shadow", "large");
        item_churchBearAttack.AddStringEntry("title", "ItemChurch");
        
        Database item_cathedralBearAttack = bearattack.CreateSubDB("item_cathedral");
        item_cathedralBearAttack.AddIntEntry("score", 5000);
        item_cathedralBearAttack.AddIntEntry("match_to_upgrade", 3);
        item_cathedralBearAttack.AddIntEntry("combosound", 5);
        item_cathedralBearAttack.AddStringEntry("build", "item_treasure");
        item_cathedralBearAttack.AddStringEntry("build2", "item_treasure");
        item_cathedralBearAttack.AddStringEntry("shadow", "large");
        item_cathedralBearAttack.AddStringEntry("title", "ItemCathedral");
        
        Database item_treasureBearAttack = bearattack.CreateSubDB("item_treasure");
        item_treasureBearAttack.AddIntEntry("score", 10000);
        item_treasureBearAttack.AddIntEntry("clickcoins", 500);
        item_treasureBearAttack.AddIntEntry("match_to_upgrade", 3);
        item_treasureBearAttack.AddStringEntry("build", "item_largetreasure");
        item_treasureBearAttack.AddStringEntry("build2", "item_largetreasure");
        item_treasureBearAttack.AddStringEntry("title", "ItemTreasure");

        Database item_largetreasureBearAttack = bearattack.CreateSubDB("item_largetreasure");
        item_largetreasureBearAttack.AddIntEntry("score", 50000);
        item_largetreasureBearAttack.AddIntEntry("clickcoins", 1800);
        item_largetreasureBearAttack.AddStringEntry("title", "ItemLargeTreasure");
        
        Database item_rockBearAttack = bearattack.CreateSubDB("item_rock");
        item_rockBearAttack.AddIntEntry("match_to_upgrade", 3);
        item_rockBearAttack.AddIntEntry("start_distribution", 5);
        item_rockBearAttack.AddIntEntry("max_at_start", 2);
        item_rockBearAttack.AddIntEntry("combosound", 1);
        item_rockBearAttack.AddStringEntry("build", "item_mountain");
        item_rockBearAttack.AddStringEntry("title", "ItemRock");

        Database item_mountainBearAttack = bearattack.CreateSubDB("item_mountain");
        item_mountainBearAttack.AddIntEntry("score", 1000);
        item_mountainBearAttack.AddIntEntry("combosound", 4);
        item_mountainBearAttack.AddIntEntry("match_to_upgrade", 3);
        item_mountainBearAttack.AddStringEntry("build", "item_largetreasure");
        item_mountainBearAttack.AddStringEntry("title", "ItemMountain");

        Database item_castleBearAttack = bearattack.CreateSubDB("item_castle");
        item_castleBearAttack.AddIntEntry("score", 20000);
        item_castleBearAttack.AddIntEntry("bombscore", 80000);
        item_castleBearAttack.AddIntEntry("match_to_upgrade", 3);
        item_castleBearAttack.AddIntEntry("final_coins", 200);
        item_castleBearAttack.AddIntEntry("combosound", 5);
        item_castleBearAttack.AddStringEntry("build", "item_floatingcastle");
        item_castleBearAttack.AddStringEntry("shadow", "large");
        item_castleBearAttack.AddStringEntry("title", "ItemCastle");
        
        Database item_floatingcastleBearAttack = bearattack.CreateSubDB("item_floatingcastle");
        item_floatingcastleBearAttack.AddIntEntry("score", 100000);
        item_floatingcastleBearAttack.AddIntEntry("bombscore", 400000);
        item_floatingcastleBearAttack.AddIntEntry("match_to_upgrade", 4);
        item_floatingcastleBearAttack.AddIntEntry("final_coins", 1000);
        item_floatingcastleBearAttack.AddIntEntry("combosound", 5);
        item_floatingcastleBearAttack.AddStringEntry("build", "ITEM_TRIPLECASTLE");
        item_floatingcastleBearAttack.AddStringEntry("shadow", "large");
        item_floatingcastleBearAttack.AddStringEntry("title", "ItemFloatingCastle");
        
        // This is the one value that differs from gamepieces: the bear's spawn is doubled from 50
        // to 100.
        Database item_bearBearAttack = bearattack.CreateSubDB("item_bear");
        item_bearBearAttack.AddIntEntry("spawn", 100);
        item_bearBearAttack.AddIntEntry("start_distribution", 5);
        item_bearBearAttack.AddIntEntry("max_at_start", 1);
        item_bearBearAttack.AddIntEntry("start_at_round", 15);
        item_bearBearAttack.AddStringEntry("shadow", "large");
        item_bearBearAttack.AddStringEntry("placement", "PlacementBear");
        item_bearBearAttack.AddStringEntry("title", "ItemBear");
        
        Database item_ninjaBearAttack = bearattack.CreateSubDB("item_ninja");
        item_ninjaBearAttack.AddIntEntry("spawn", 5);
        item_ninjaBearAttack.AddIntEntry("start_at_round", 150);
        item_ninjaBearAttack.AddStringEntry("shadow", "large");
        item_ninjaBearAttack.AddStringEntry("placement", "PlacementNinja");
        item_ninjaBearAttack.AddStringEntry("title", "ItemNinja");
        
        Database item_crystalBearAttack = bearattack.CreateSubDB("item_crystal");
        item_crystalBearAttack.AddIntEntry("score", 10);
        item_crystalBearAttack.AddIntEntry("spawn", 8);
        item_crystalBearAttack.AddIntEntry("start_at_round", 10);
        item_crystalBearAttack.AddStringEntry("shadow", "large");
        item_crystalBearAttack.AddStringEntry("placement", "PlacementCrystal");
        item_crystalBearAttack.AddStringEntry("title", "ItemCrystal");
        
        Database item_bombBearAttack = bearattack.CreateSubDB("item_bomb");
        item_bombBearAttack.AddIntEntry("spawn", 8);
        item_bombBearAttack.AddIntEntry("start_at_round", 20);
        item_bombBearAttack.AddStringEntry("placement", "PlacementBot");
        item_bombBearAttack.AddStringEntry("title", "ItemBomb");

        Database item_triplecastleBearAttack = bearattack.CreateSubDB("item_triplecastle");
        item_triplecastleBearAttack.AddIntEntry("score", 500000);
        item_triplecastleBearAttack.AddIntEntry("bombscore", 2000000);
        item_triplecastleBearAttack.AddIntEntry("final_coins", 1500);
        item_triplecastleBearAttack.AddIntEntry("match_to_upgrade", 100);
        item_triplecastleBearAttack.AddStringEntry("shadow", "large");
        item_triplecastleBearAttack.AddStringEntry("title", "ItemTripleCastle");

        // boomtown is another hand-written table, and in it the spawn and start numbers move up
        // one rung. Tree takes grass's gamepieces numbers (spawn 200, start 20 and 10), hut takes
        // bush's (50, 5, 6), house takes tree's (6, 3, 4) and mansion takes hut's (2, 5, 2, from
        // round 20). It has no ninja child, it adds item_crate, and it introduces bonus_combo
        // float entries.
        Database boomtown = db.CreateSubDB("boomtown");
        Database item_grassBoonTown = boomtown.CreateSubDB("item_grass");
        item_grassBoonTown.AddIntEntry("cost", 10);
        item_grassBoonTown.AddIntEntry("limit", 10);
        item_grassBoonTown.AddIntEntry("score", 5);
        // Grass keeps its chain position and its score of 5, but all three spawn and start numbers
        // are 0. Bush below keeps a spawn of 30 with both start values at 0.
        item_grassBoonTown.AddIntEntry("spawn", 0);
        item_grassBoonTown.AddIntEntry("start_distribution", 0);
        item_grassBoonTown.AddIntEntry("max_at_start", 0);
        item_grassBoonTown.AddIntEntry("match_to_upgrade", 3);
        item_grassBoonTown.AddIntEntry("combosound", 1);
        item_grassBoonTown.AddIntEntry("start_at_round", 0);
        item_grassBoonTown.AddStringEntry("build", "item_bush");
        item_grassBoonTown.AddStringEntry("placement", "PlacementGrass");
        item_grassBoonTown.AddStringEntry("title", "ItemGrass");
        item_grassBoonTown.AddStringEntry("shadow", "large");

        Database item_bushBoonTown = boomtown.CreateSubDB("item_bush");
        item_bushBoonTown.AddIntEntry("cost", 10);
        item_bushBoonTown.AddIntEntry("limit", 10);
        item_bushBoonTown.AddIntEntry("score", 20);
        item_bushBoonTown.AddIntEntry("spawn", 30);
        item_bushBoonTown.AddIntEntry("start_distribution", 0);
        item_bushBoonTown.AddIntEntry("max_at_start", 0);
        item_bushBoonTown.AddIntEntry("match_to_upgrade", 3);
        item_bushBoonTown.AddIntEntry("combosound", 1);
        item_bushBoonTown.AddIntEntry("start_at_round", 0);
        item_bushBoonTown.AddStringEntry("build", "item_tree");
        item_bushBoonTown.AddStringEntry("placement", "PlacementBush");
        item_bushBoonTown.AddStringEntry("title", "ItemBush");
        item_bushBoonTown.AddStringEntry("shadow", "large");

        Database item_treeBoonTown = boomtown.CreateSubDB("item_tree");
        item_treeBoonTown.AddIntEntry("cost", 10);
        item_treeBoonTown.AddIntEntry("limit", 10);
        item_treeBoonTown.AddIntEntry("score", 100);
        item_treeBoonTown.AddIntEntry("score2", 200);
        // Tree keeps its scores of 100 and 200 but uses the numbers grass has in gamepieces: spawn
        // 200, start_distribution 20 and max_at_start 10.
        item_treeBoonTown.AddIntEntry("spawn", 200);
        item_treeBoonTown.AddIntEntry("start_distribution", 20);
        item_treeBoonTown.AddIntEntry("max_at_start", 10);
        item_treeBoonTown.AddIntEntry("match_to_upgrade", 3);
        item_treeBoonTown.AddIntEntry("combosound", 2);
        item_treeBoonTown.AddIntEntry("start_at_round", 0);
        item_treeBoonTown.AddStringEntry("build", "item_hut");
        item_treeBoonTown.AddStringEntry("placement", "PlacementTree");
        item_treeBoonTown.AddStringEntry("title", "ItemTree");
        item_treeBoonTown.AddStringEntry("shadow", "large");

        // Hut's score here is 400, against 500 in gamepieces and bearattack, and its
        // start_at_round is 0 instead of 20.
        Database item_hutBoonTown = boomtown.CreateSubDB("item_hut");
        item_hutBoonTown.AddIntEntry("cost", 10);
        item_hutBoonTown.AddIntEntry("limit", 10);
        item_hutBoonTown.AddIntEntry("score", 400);
        item_hutBoonTown.AddIntEntry("spawn", 50);
        item_hutBoonTown.AddIntEntry("start_distribution", 5);
        item_hutBoonTown.AddIntEntry("max_at_start", 6);
        item_hutBoonTown.AddIntEntry("match_to_upgrade", 3);
        item_hutBoonTown.AddIntEntry("combosound", 3);
        item_hutBoonTown.AddIntEntry("start_at_round", 0);
        item_hutBoonTown.AddStringEntry("build", "item_house");
        item_hutBoonTown.AddStringEntry("placement", "PlacementHut");
        item_hutBoonTown.AddStringEntry("title", "ItemHut");
        item_hutBoonTown.AddStringEntry("shadow", "large");

        // House takes tree's gamepieces numbers: spawn 6, start_distribution 3 and max_at_start 4.
        Database item_houseBoonTown = boomtown.CreateSubDB("item_house");
        item_houseBoonTown.AddIntEntry("cost", 10);
        item_houseBoonTown.AddIntEntry("limit", 10);
        item_houseBoonTown.AddIntEntry("score", 1500);
        item_houseBoonTown.AddIntEntry("spawn", 6);
        item_houseBoonTown.AddIntEntry("start_distribution", 3);
        item_houseBoonTown.AddIntEntry("max_at_start", 4);
        item_houseBoonTown.AddIntEntry("match_to_upgrade", 3);
        item_houseBoonTown.AddIntEntry("combosound", 4);
        item_houseBoonTown.AddIntEntry("start_at_round", 0);
        item_houseBoonTown.AddStringEntry("build", "item_mansion");
        item_houseBoonTown.AddStringEntry("placement", "PlacementHouse");
        item_houseBoonTown.AddStringEntry("title", "ItemHouse");
        item_houseBoonTown.AddStringEntry("shadow", "large");

        // Unlike in gamepieces, mansion here has spawn, start and start_at_round values, and they
        // are the hut's gamepieces numbers: 2, 5, 2 and round 20.
        Database item_mansionBoonTown = boomtown.CreateSubDB("item_mansion");
        item_mansionBoonTown.AddIntEntry("score", 5000);
        item_mansionBoonTown.AddIntEntry("match_to_upgrade", 3);
        item_mansionBoonTown.AddIntEntry("final_coins", 100);
        item_mansionBoonTown.AddIntEntry("combosound", 5);
        item_mansionBoonTown.AddIntEntry("spawn", 2);
        item_mansionBoonTown.AddIntEntry("start_distribution", 5);
        item_mansionBoonTown.AddIntEntry("max_at_start", 2);
        item_mansionBoonTown.AddIntEntry("start_at_round", 20);
        item_mansionBoonTown.AddStringEntry("build", "item_castle");
        item_mansionBoonTown.AddStringEntry("placement", "PlacementMansion");
        item_mansionBoonTown.AddStringEntry("shadow", "large");
        item_mansionBoonTown.AddStringEntry("title", "ItemMansion");

        Database item_tombstoneBoonTown = boomtown.CreateSubDB("item_tombstone");
        item_tombstoneBoonTown.AddIntEntry("score", 0);
        item_tombstoneBoonTown.AddIntEntry("match_to_upgrade", 3);
        item_tombstoneBoonTown.AddIntEntry("start_distribution", 5);
        item_tombstoneBoonTown.AddIntEntry("max_at_start", 1);
        item_tombstoneBoonTown.AddIntEntry("combosound", 1);
        item_tombstoneBoonTown.AddStringEntry("build", "item_church");
        item_tombstoneBoonTown.AddStringEntry("shadow", "large");
        item_tombstoneBoonTown.AddStringEntry("title", "ItemTombstone");

        Database item_churchBoonTown = boomtown.CreateSubDB("item_church");
        item_churchBoonTown.AddIntEntry("score", 1000);
        item_churchBoonTown.AddIntEntry("match_to_upgrade", 3);
        item_churchBoonTown.AddIntEntry("combosound", 1);
        // bonus_combo appears only in boomtown and is always added with AddFloatEntry. Its values
        // are 0.2 for church, 0.5 for mountain, 1 for cathedral and castle, 1.5 for treasure, 2
        // for large treasure and floating castle, and 3 for triple castle.
        item_churchBoonTown.AddFloatEntry("bonus_combo", 0.2f);
        item_churchBoonTown.AddStringEntry("build", "item_cathedral");
        item_churchBoonTown.AddStringEntry("shadow", "large");
        item_churchBoonTown.AddStringEntry("title", "ItemChurch");

        Database item_cathedralBoonTown = boomtown.CreateSubDB("item_cathedral");
        item_cathedralBoonTown.AddIntEntry("score", 5000);
        item_cathedralBoonTown.AddIntEntry("match_to_upgrade", 3);
        item_cathedralBoonTown.AddIntEntry("combosound", 5);
        item_cathedralBoonTown.AddFloatEntry("bonus_combo", 1f);
        item_cathedralBoonTown.AddStringEntry("build", "item_treasure");
        item_cathedralBoonTown.AddStringEntry("build2", "item_treasure");
        item_cathedralBoonTown.AddStringEntry("shadow", "large");
        item_cathedralBoonTown.AddStringEntry("title", "ItemCathedral");
        
        Database item_treasureBoonTown = boomtown.CreateSubDB("item_treasure");
        item_treasureBoonTown.AddIntEntry("score", 10000);
        item_treasureBoonTown.AddIntEntry("match_to_upgrade", 3);
        // clickcoins falls to 5 here and to 100 for the large treasure, against 500 and 1800 in
        // gamepieces and bearattack.
        item_treasureBoonTown.AddIntEntry("clickcoins", 5);
        item_treasureBoonTown.AddFloatEntry("bonus_combo", 1.5f);
        item_treasureBoonTown.AddStringEntry("build", "item_largetreasure");
        item_treasureBoonTown.AddStringEntry("build2", "item_largetreasure");
        item_treasureBoonTown.AddStringEntry("title", "ItemTreasure");
        Database item_largetreasureBoonTown = boomtown.CreateSubDB("item_largetreasure");
        item_largetreasureBoonTown.AddIntEntry("score", 50000);
        item_largetreasureBoonTown.AddIntEntry("clickcoins", 100);
        item_largetreasureBoonTown.AddFloatEntry("bonus_combo", 2f);
        item_largetreasureBoonTown.AddStringEntry("title", "ItemLargeTreasure");
        
        Database item_rockBoonTown = boomtown.CreateSubDB("item_rock");
        item_rockBoonTown.AddIntEntry("match_to_upgrade", 3);
        item_rockBoonTown.AddIntEntry("start_distribution", 5);
        item_rockBoonTown.AddIntEntry("max_at_start", 2);
        item_rockBoonTown.AddIntEntry("combosound", 1);
        item_rockBoonTown.AddStringEntry("build", "item_mountain");
        item_rockBoonTown.AddStringEntry("title", "ItemRock");

        Database item_mountainBoonTown = boomtown.CreateSubDB("item_mountain");
        item_mountainBoonTown.AddIntEntry("score", 1000);
        item_mountainBoonTown.AddIntEntry("combosound", 4);
        item_mountainBoonTown.AddIntEntry("match_to_upgrade", 3);
        item_mountainBoonTown.AddFloatEntry("bonus_combo", 0.5f);
        item_mountainBoonTown.AddStringEntry("build", "item_largetreasure");
        item_mountainBoonTown.AddStringEntry("title", "ItemMountain");

        Database item_castleBoonTown = boomtown.CreateSubDB("item_castle");
        item_castleBoonTown.AddIntEntry("score", 20000);
        item_castleBoonTown.AddIntEntry("bombscore", 80000);
        item_castleBoonTown.AddIntEntry("match_to_upgrade", 3);
        // On castle, floating castle and triple castle, final_coins is written as 0 rather than
        // left out, while item_mansion in this table keeps 100.
        item_castleBoonTown.AddIntEntry("final_coins", 0);
        item_castleBoonTown.AddIntEntry("combosound", 5);
        item_castleBoonTown.AddFloatEntry("bonus_combo", 1f);
        item_castleBoonTown.AddStringEntry("build", "item_floatingcastle");
        item_castleBoonTown.AddStringEntry("shadow", "large");
        item_castleBoonTown.AddStringEntry("title", "ItemCastle");
        
        // Floating castle's score is 80000 here instead of 100000, and bombscore follows at four
        // times that, 320000.
        Database item_floatingcastleBoonTown = boomtown.CreateSubDB("item_floatingcastle");
        item_floatingcastleBoonTown.AddIntEntry("score", 80000);
        item_floatingcastleBoonTown.AddIntEntry("bombscore", 320000);
        item_floatingcastleBoonTown.AddIntEntry("match_to_upgrade", 4);
        item_floatingcastleBoonTown.AddIntEntry("final_coins", 0);
        item_floatingcastleBoonTown.AddIntEntry("combosound", 5);
        item_floatingcastleBoonTown.AddFloatEntry("bonus_combo", 2f);
        item_floatingcastleBoonTown.AddStringEntry("build", "ITEM_TRIPLECASTLE");
        item_floatingcastleBoonTown.AddStringEntry("shadow", "large");
        item_floatingcastleBoonTown.AddStringEntry("title", "ItemFloatingCastle");
        
        // Bear's spawn is 55 and its start_at_round is 1, far earlier than the 15 used in the
        // other tables.
        Database item_bearBoonTown = boomtown.CreateSubDB("item_bear");
        item_bearBoonTown.AddIntEntry("spawn", 55);
        item_bearBoonTown.AddIntEntry("start_distribution", 5);
        item_bearBoonTown.AddIntEntry("max_at_start", 1);
        item_bearBoonTown.AddIntEntry("start_at_round", 1);
        item_bearBoonTown.AddStringEntry("shadow", "large");
        item_bearBoonTown.AddStringEntry("placement", "PlacementBear");
        item_bearBoonTown.AddStringEntry("title", "ItemBear");
        
        Database item_crystalBoonTown = boomtown.CreateSubDB("item_crystal");
        item_crystalBoonTown.AddIntEntry("score", 10);
        item_crystalBoonTown.AddIntEntry("spawn", 8);
        item_crystalBoonTown.AddIntEntry("start_at_round", 10);
        item_crystalBoonTown.AddStringEntry("shadow", "large");
        item_crystalBoonTown.AddStringEntry("placement", "PlacementCrystal");
        item_crystalBoonTown.AddStringEntry("title", "ItemCrystal");
        
        // Crate is the only child anywhere with a min_at_start entry, and with min and max both at
        // 5 the two bounds coincide. It has spawn 0 and no build, placement or match_to_upgrade
        // entries.
        Database item_crateBoonTown = boomtown.CreateSubDB("item_crate");
        item_crateBoonTown.AddIntEntry("score", 10);
        item_crateBoonTown.AddIntEntry("spawn", 0);
        item_crateBoonTown.AddIntEntry("start_distribution", 20);
        item_crateBoonTown.AddIntEntry("min_at_start", 5);
        item_crateBoonTown.AddIntEntry("max_at_start", 5);
        item_crateBoonTown.AddStringEntry("shadow", "large");
        item_crateBoonTown.AddStringEntry("title", "ItemCrate");
        
        // Bomb and crystal keep the same values they have in gamepieces.
        Database item_bombBoonTown = boomtown.CreateSubDB("item_bomb");
        item_bombBoonTown.AddIntEntry("spawn", 8);
        item_bombBoonTown.AddIntEntry("start_at_round", 20);
        item_bombBoonTown.AddStringEntry("placement", "PlacementBot");
        item_bombBoonTown.AddStringEntry("title", "ItemBomb");

        Database item_triplecastleBoonTown = boomtown.CreateSubDB("item_triplecastle");
        item_triplecastleBoonTown.AddIntEntry("score", 500000);
        item_triplecastleBoonTown.AddIntEntry("bombscore", 2000000);
        item_triplecastleBoonTown.AddIntEntry("final_coins", 0);
        item_triplecastleBoonTown.AddIntEntry("match_to_upgrade", 100);
        item_triplecastleBoonTown.AddFloatEntry("bonus_combo", 3f);
        item_triplecastleBoonTown.AddStringEntry("shadow", "large");
        item_triplecastleBoonTown.AddStringEntry("title", "ItemTripleCastle");
        //END DEFINE ATTACKBEAR

        //DEFINE ACHIEVEMENTS
        Database ranks = db.CreateSubDB("ranks");
        /* Level 1 */
        Database item_rank_plains_outline = ranks.CreateSubDB("item_rank_plains_outline");
        // ranks holds eleven levels, each a child with a score and a reward, and both strictly
        // increase from level to level. The scores are 0, 20000, 50000, 100000, 300000, 600000,
        // 1000000, 1500000, 2000000, 3000000 and 5000000. The rewards are 1, 150, 300, 500, 1000,
        // 1250, 1500, 2000, 2500, 3000 and 3500. Child keys and titles do not follow the same
        // words; item_rank_field_outline, for example, carries RankCamp.
        item_rank_plains_outline.AddIntEntry("score", 0);
        item_rank_plains_outline.AddIntEntry("reward", 1);
        item_rank_plains_outline.AddStringEntry("title", "RankPlains");
        /* Level 2 */
        Database item_rank_field_outline = ranks.CreateSubDB("item_rank_field_outline");
        // Thresholds grow much faster than rewards. From level 2 to level 11 the score rises
        // 250-fold (20000 to 5000000), while the reward rises about 23-fold (150 to 3500).
        item_rank_field_outline.AddIntEntry("score", 20000);
        item_rank_field_outline.AddIntEntry("reward", 150);
        item_rank_field_outline.AddStringEntry("title", "RankCamp");
        /* Level 3 */
        Database item_rank_forest_outline = ranks.CreateSubDB("item_rank_forest_outline");
        item_rank_forest_outline.AddIntEntry("score", 50000);
        item_rank_forest_outline.AddIntEntry("reward", 300);
        item_rank_forest_outline.AddStringEntry("title", "RankOutpost");
        /* Level 4 */
        Database item_rank_farmland_outline = ranks.CreateSubDB("item_rank_farmland_outline");
        item_rank_farmland_outline.AddIntEntry("score", 100000);
        item_rank_farmland_outline.AddIntEntry("reward", 500);
        item_rank_farmland_outline.AddStringEntry("title", "RankFarm");
        /* Level 5 */
        Database item_rank_village_outline = ranks.CreateSubDB("item_rank_village_outline");
        item_rank_village_outline.AddIntEntry("score", 300000);
        item_rank_village_outline.AddIntEntry("reward", 1000);
        item_rank_village_outline.AddStringEntry("title", "RankVillage");
        /* Level 6 */
        Database item_rank_town_outline = ranks.CreateSubDB("item_rank_town_outline");
        item_rank_town_outline.AddIntEntry("score", 600000);
        item_rank_town_outline.AddIntEntry("reward", 1250);
        item_rank_town_outline.AddStringEntry("title", "RankTown");
        /* Level 7 */
        Database item_rank_boomtown_outline = ranks.CreateSubDB("item_rank_boomtown_outline");
        item_rank_boomtown_outline.AddIntEntry("score", 1000000);
        item_rank_boomtown_outline.AddIntEntry("reward", 1500);
        item_rank_boomtown_outline.AddStringEntry("title", "RankBoomtown");
        /* Level 8 */
        Database item_rank_city_outline = ranks.CreateSubDB("item_rank_city_outline");
        item_rank_city_outline.AddIntEntry("score", 1500000);
        item_rank_city_outline.AddIntEntry("reward", 2000);
        item_rank_city_outline.AddStringEntry("title", "RankCity");
        /* Level 9 */
        Database item_rank_metropolis_outline = ranks.CreateSubDB("item_rank_metropolis_outline");
        item_rank_metropolis_outline.AddIntEntry("score", 2000000);
        item_rank_metropolis_outline.AddIntEntry("reward", 2500);
        item_rank_metropolis_outline.AddStringEntry("title", "RankMetropolis");
        /* Level 10 */
        Database item_rank_capital_outline = ranks.CreateSubDB("item_rank_capital_outline");
        item_rank_capital_outline.AddIntEntry("score", 3000000);
        item_rank_capital_outline.AddIntEntry("reward", 3000);
        item_rank_capital_outline.AddStringEntry("title", "RankCapital");
        /* Level 11 */
        Database item_rank_megalopolis_outline = ranks.CreateSubDB("item_rank_megalopolis_outline");
        item_rank_megalopolis_outline.AddIntEntry("score", 5000000);
        item_rank_megalopolis_outline.AddIntEntry("reward", 3500);
        item_rank_megalopolis_outline.AddStringEntry("title", "RankMegalopolis");
        //END DEFINE ACHIEVEMENTS

        //DEFINE STORE
        Database store = db.CreateSubDB("store");
        // group1 holds the shop items under store. Coin-priced products use an int price, while
        // every product with a storepurchase string uses a float price of 0.99 or 3.99, so the
        // entry type behind price depends on the product.
        Database group1Store = store.CreateSubDB("group1");
        Database item_clocktowerStoreGroup = group1Store.CreateSubDB("item_clocktower");

        item_clocktowerStoreGroup.AddIntEntry("limit", 10000);
        item_clocktowerStoreGroup.AddIntEntry("price", 950);
        // Against the price of 950, 1428 is 478 higher, so 950 is about 33% below this figure.
        // Every other product sets regular_price either equal to its price or to 0.
        item_clocktowerStoreGroup.AddIntEntry("regular_price", 1428); // for discounts, if 0 or non-exists change is ignored
        item_clocktowerStoreGroup.AddStringEntry("title", "StoreItemClocktower1");
        item_clocktowerStoreGroup.AddStringEntry("description", "StoreItemClocktower1Description");
        
        Database item_clocktower2StoreGroup = group1Store.CreateSubDB("item_clocktower2");
        // Get unlimited scores for this one
        item_clocktower2StoreGroup.AddIntEntry("limit", 10000);
        item_clocktower2StoreGroup.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        item_clocktower2StoreGroup.AddFloatEntry("price", 3.99f);
        item_clocktower2StoreGroup.AddStringEntry("title", "StoreItemClocktower2");
        item_clocktower2StoreGroup.AddStringEntry("description", "StoreItemClocktower1Description");
        // The storepurchase values in group1 are unlimited, allseasons, autumn, winter, spring,
        // candy and animals, one per float-priced product.
        item_clocktower2StoreGroup.AddStringEntry("storepurchase", "unlimited");

        
        Database item_crystalStoreGroup = group1Store.CreateSubDB("item_crystal");
        // Purchase limits in group1 are 1 for undo, 4 for crystal and bomb, 7 for tree, bush and
        // grass, and 10000 for the clocktowers, skins and animal items.
        item_crystalStoreGroup.AddIntEntry("limit", 4);
        item_crystalStoreGroup.AddIntEntry("price", 1500);
        item_crystalStoreGroup.AddIntEntry("regular_price", 1500); // for discounts, if 0 or non-exists change is ignored
        item_crystalStoreGroup.AddStringEntry("title", "StoreItemCrystal");
        item_crystalStoreGroup.AddStringEntry("description", "StoreItemCrystalDescription");
        
        // This uses the same key as the item_bomb piece child, while its title and description use
        // Bot.
        Database item_botStoreGroup = group1Store.CreateSubDB("item_bomb");
        item_botStoreGroup.AddIntEntry("limit", 4);
        item_botStoreGroup.AddIntEntry("price", 1000);
        item_botStoreGroup.AddIntEntry("regular_price", 1000); // for discounts, if 0 or non-exists change is ignored
        item_botStoreGroup.AddStringEntry("title", "StoreItemBot");
        item_botStoreGroup.AddStringEntry("description", "StoreItemBotDescription");
        
        Database item_treeStoreGroupStore = group1Store.CreateSubDB("item_tree");
        item_treeStoreGroupStore.AddIntEntry("limit", 7);
        item_treeStoreGroupStore.AddIntEntry("price", 400);
        item_treeStoreGroupStore.AddIntEntry("regular_price", 400); // for discounts, if 0 or non-exists change is ignored
        item_treeStoreGroupStore.AddStringEntry("title", "StoreItemTree");
        item_treeStoreGroupStore.AddStringEntry("description", "StoreItemTreeDescription");
        
        Database item_bushStore = group1Store.CreateSubDB("item_bush");
        item_bushStore.AddIntEntry("limit", 7);
        item_bushStore.AddIntEntry("price", 150);
        item_bushStore.AddIntEntry("regular_price", 150); // for discounts, if 0 or non-exists change is ignored
        item_bushStore.AddStringEntry("title", "StoreItemBush");
        item_bushStore.AddStringEntry("description", "StoreItemBushDescription");
        
        // Undo is the only product with a limit of 1, and its regular_price equals its price of
        // 75.
        Database item_undoStore = group1Store.CreateSubDB("item_undo");
        item_undoStore.AddIntEntry("limit", 1);
        item_undoStore.AddIntEntry("price", 75);
        item_undoStore.AddIntEntry("regular_price", 75); // for discounts, if 0 or non-exists change is ignored
        item_undoStore.AddStringEntry("title", "StoreItemUndo");
        item_undoStore.AddStringEntry("description", "StoreItemUndoDescription");
        
        Database item_grassStore = group1Store.CreateSubDB("item_grass");
        
        item_grassStore.AddIntEntry("limit", 7);
        item_grassStore.AddIntEntry("price", 50);
        item_grassStore.AddIntEntry("regular_price", 50); // for discounts, if 0 or non-exists change is ignored
        item_grassStore.AddStringEntry("title", "StoreItemGrass");
        item_grassStore.AddStringEntry("description", "StoreItemGrassDescription");
        
        // decorative 1 marks the skins and animal items, and every decorative product has limit
        // 10000 and regular_price 0. skin_all_iap has no skin_piece entry, unlike the
        // single-season iap products.
        Database skin_all_iap = group1Store.CreateSubDB("skin_all_iap");
        skin_all_iap.AddIntEntry("limit", 10000);
        skin_all_iap.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        skin_all_iap.AddIntEntry("decorative", 1);
        skin_all_iap.AddFloatEntry("price", 0.99f);
        skin_all_iap.AddStringEntry("title", "StoreItemAllSkins");
        skin_all_iap.AddStringEntry("storepurchase", "allseasons");
        
        // Autumn, spring and candy each come as a pair sharing one skin_piece value: a coin
        // product priced 20000 and an iap product priced 0.99 with a storepurchase key. Winter's
        // pair is skin_winter and skin_winter2. The coin versions of autumn, spring and candy
        // carry is_skin true, and these are the only bool entries in the tree.
        Database skin_autumn_coins = group1Store.CreateSubDB("skin_autumn_coins");
        skin_autumn_coins.AddIntEntry("limit", 10000);
        skin_autumn_coins.AddIntEntry("price", 20000);
        skin_autumn_coins.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        skin_autumn_coins.AddIntEntry("decorative", 1);
        skin_autumn_coins.AddStringEntry("title", "StoreItemAutumn");
        skin_autumn_coins.AddBoolEntry("is_skin", true);
        skin_autumn_coins.AddStringEntry("skin_piece", "SKIN_AUTUMN");
        
        Database skin_autumn_iap = group1Store.CreateSubDB("skin_autumn_iap");
        skin_autumn_iap.AddIntEntry("limit", 10000);
        skin_autumn_iap.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        skin_autumn_iap.AddIntEntry("decorative", 1);
        skin_autumn_iap.AddFloatEntry("price", 0.99f);
        skin_autumn_iap.AddStringEntry("title", "StoreItemAutumn");
        skin_autumn_iap.AddStringEntry("storepurchase", "autumn");
        skin_autumn_iap.AddStringEntry("skin_piece", "SKIN_AUTUMN");
        
        Database skin_winter = group1Store.CreateSubDB("skin_winter");
        skin_winter.AddIntEntry("limit", 10000);
        skin_winter.AddIntEntry("price", 20000);
        skin_winter.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        skin_winter.AddIntEntry("decorative", 1);
        skin_winter.AddStringEntry("title", "StoreItemWinter");
        skin_winter.AddStringEntry("skin_piece", "SKIN_WINTER");
        
        Database skin_winter2 = group1Store.CreateSubDB("skin_winter2");
        skin_winter2.AddIntEntry("limit", 10000);
        skin_winter2.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        skin_winter2.AddIntEntry("decorative", 1);
        skin_winter2.AddFloatEntry("price", 0.99f);
        skin_winter2.AddStringEntry("title", "StoreItemWinter");
        skin_winter2.AddStringEntry("storepurchase", "winter");
        skin_winter2.AddStringEntry("skin_piece", "SKIN_WINTER");
        
        Database skin_spring_coins = group1Store.CreateSubDB("skin_spring_coins");
        skin_spring_coins.AddIntEntry("limit", 10000);
        skin_spring_coins.AddIntEntry("price", 20000);
        skin_spring_coins.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        skin_spring_coins.AddIntEntry("decorative", 1);
        skin_spring_coins.AddStringEntry("title", "StoreItemSpring");
        skin_spring_coins.AddBoolEntry("is_skin", true);
        skin_spring_coins.AddStringEntry("skin_piece", "SKIN_SPRING");
        
        Database skin_spring_iap = group1Store.CreateSubDB("skin_spring_iap");
        skin_spring_iap.AddIntEntry("limit", 10000);
        skin_spring_iap.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        skin_spring_iap.AddIntEntry("decorative", 1);
        skin_spring_iap.AddFloatEntry("price", 0.99f);
        skin_spring_iap.AddStringEntry("title", "StoreItemSpring");
        skin_spring_iap.AddStringEntry("storepurchase", "spring");
        skin_spring_iap.AddStringEntry("skin_piece", "SKIN_SPRING");
        
        Database skin_candy_coins = group1Store.CreateSubDB("skin_candy_coins");
        skin_candy_coins.AddIntEntry("limit", 10000);
        skin_candy_coins.AddIntEntry("price", 20000);
        skin_candy_coins.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        skin_candy_coins.AddIntEntry("decorative", 1);
        skin_candy_coins.AddStringEntry("title", "StoreItemCandy");
        skin_candy_coins.AddBoolEntry("is_skin", true);
        skin_candy_coins.AddStringEntry("skin_piece", "SKIN_CANDY");
        
        Database skin_candy_iap = group1Store.CreateSubDB("skin_candy_iap");
        skin_candy_iap.AddIntEntry("limit", 10000);
        skin_candy_iap.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        skin_candy_iap.AddIntEntry("decorative", 1);
        skin_candy_iap.AddFloatEntry("price", 0.99f);
        skin_candy_iap.AddStringEntry("title", "StoreItemCandy");
        skin_candy_iap.AddStringEntry("storepurchase", "candy");
        skin_candy_iap.AddStringEntry("skin_piece", "SKIN_CANDY");
      
        // Cat, dog, pig and horse are each coin-priced at 15000. item_animals below is the
        // float-priced 0.99 entry with storepurchase animals.
        Database item_catStore = group1Store.CreateSubDB("item_cat");
        item_catStore.AddIntEntry("limit", 10000);
        item_catStore.AddIntEntry("price", 15000);
        item_catStore.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        item_catStore.AddIntEntry("decorative", 1);
        item_catStore.AddStringEntry("title", "StoreItemCat");
        
        Database item_dogStore = group1Store.CreateSubDB("item_dog");
        item_dogStore.AddIntEntry("limit", 10000);
        item_dogStore.AddIntEntry("price", 15000);
        item_dogStore.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        item_dogStore.AddIntEntry("decorative", 1);
        item_dogStore.AddStringEntry("title", "StoreItemDog");
        
        Database item_pigStore = group1Store.CreateSubDB("item_pig");
        item_pigStore.AddIntEntry("limit", 10000);
        item_pigStore.AddIntEntry("price", 15000);
        item_pigStore.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        item_pigStore.AddIntEntry("decorative", 1);
        item_pigStore.AddStringEntry("title", "StoreItemPig");
        
        Database item_horseStore = group1Store.CreateSubDB("item_horse");
        item_horseStore.AddIntEntry("limit", 10000);
        item_horseStore.AddIntEntry("price", 15000);
        item_horseStore.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        item_horseStore.AddIntEntry("decorative", 1);
        item_horseStore.AddStringEntry("title", "StoreItemHorse");
        
        Database item_animalsStore = group1Store.CreateSubDB("item_animals");
        item_animalsStore.AddIntEntry("limit", 10000);
        item_animalsStore.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        item_animalsStore.AddIntEntry("decorative", 1);
        item_animalsStore.AddFloatEntry("price", 0.99f);
        item_animalsStore.AddStringEntry("title", "StoreItemAnimals");
        item_animalsStore.AddStringEntry("storepurchase", "animals");
        
        // FOR TESTING PURPOSE ONLY
        Database debugStore = store.CreateSubDB("debug");
        // The debug group sits under the same store parent as group1. It repeats the clocktower,
        // clocktower2 and undo products with group1's values. It then has one entry per gamepieces
        // child at price 1, followed by the animal items and the two winter skins.
        Database item_clocktowerDebugStoreGroup = debugStore.CreateSubDB("item_clocktower");

        item_clocktowerDebugStoreGroup.AddIntEntry("limit", 10000);
        item_clocktowerDebugStoreGroup.AddIntEntry("price", 950);
        item_clocktowerDebugStoreGroup.AddIntEntry("regular_price", 1428); // for discounts, if 0 or non-exists change is ignored
        item_clocktowerDebugStoreGroup.AddStringEntry("title", "StoreItemClocktower1");
        item_clocktowerDebugStoreGroup.AddStringEntry("description", "StoreItemClocktower1Description");
        
        Database item_clocktower2DebugStoreGroup = debugStore.CreateSubDB("item_clocktower2");
        // Get unlimited scores for this one
        item_clocktower2DebugStoreGroup.AddIntEntry("limit", 10000);
        item_clocktower2DebugStoreGroup.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        item_clocktower2DebugStoreGroup.AddFloatEntry("price", 3.99f);
        item_clocktower2DebugStoreGroup.AddStringEntry("title", "StoreItemClocktower2");
        item_clocktower2DebugStoreGroup.AddStringEntry("description", "StoreItemClocktower1Description");
        item_clocktower2DebugStoreGroup.AddStringEntry("storepurchase", "unlimited");

        
        Database item_undoDebugStore = debugStore.CreateSubDB("item_undo");
        item_undoDebugStore.AddIntEntry("limit", 1);
        item_undoDebugStore.AddIntEntry("price", 75);
        item_undoDebugStore.AddIntEntry("regular_price", 75); // for discounts, if 0 or non-exists change is ignored
        item_undoDebugStore.AddStringEntry("title", "StoreItemUndo");
        item_undoDebugStore.AddStringEntry("description", "StoreItemUndoDescription");
        /////////// NORMAL GAME PIECES ///////////
        Database item_grassDebugStore = debugStore.CreateSubDB("item_grass");
        
        // Each of the twenty piece entries in this group uses the same key and title as its
        // gamepieces child, with limit 10000 and price 1, and none of them has a regular_price or
        // description.
        item_grassDebugStore.AddIntEntry("limit", 10000);
        item_grassDebugStore.AddIntEntry("price", 1);
        item_grassDebugStore.AddStringEntry("title", "ItemGrass");
        
        Database item_bushDebugStore = debugStore.CreateSubDB("item_bush");
        item_bushDebugStore.AddIntEntry("limit", 10000);
        item_bushDebugStore.AddIntEntry("price", 1);
        item_bushDebugStore.AddStringEntry("title", "ItemBush");
        
        Database item_treeDebugStore = debugStore.CreateSubDB("item_tree");
        item_treeDebugStore.AddIntEntry("limit", 10000);
        item_treeDebugStore.AddIntEntry("price", 1);
        item_treeDebugStore.AddStringEntry("title", "ItemTree");
        
        Database item_hutDebugStore = debugStore.CreateSubDB("item_hut");
        item_hutDebugStore.AddIntEntry("limit", 10000);
        item_hutDebugStore.AddIntEntry("price", 1);
        item_hutDebugStore.AddStringEntry("title", "ItemHut");
        
        Database item_houseDebugStore = debugStore.CreateSubDB("item_house");
        item_houseDebugStore.AddIntEntry("limit", 10000);
        item_houseDebugStore.AddIntEntry("price", 1);
        item_houseDebugStore.AddStringEntry("title", "ItemHouse");
        
        Database item_mansionDebugStore = debugStore.CreateSubDB("item_mansion");
        item_mansionDebugStore.AddIntEntry("limit", 10000);
        item_mansionDebugStore.AddIntEntry("price", 1);
        item_mansionDebugStore.AddStringEntry("title", "ItemMansion");
        
        Database item_tombstoneDebugStore = debugStore.CreateSubDB("item_tombstone");
        item_tombstoneDebugStore.AddIntEntry("limit", 10000);
        item_tombstoneDebugStore.AddIntEntry("price", 1);
        item_tombstoneDebugStore.AddStringEntry("title", "ItemTombstone");
        
        Database item_churchDebugStore = debugStore.CreateSubDB("item_church");
        item_churchDebugStore.AddIntEntry("limit", 10000);
        item_churchDebugStore.AddIntEntry("price", 1);
        item_churchDebugStore.AddStringEntry("title", "ItemChurch");

        Database item_cathedralDebugStore = debugStore.CreateSubDB("item_cathedral");
        item_cathedralDebugStore.AddIntEntry("limit", 10000);
        item_cathedralDebugStore.AddIntEntry("price", 1);
        item_cathedralDebugStore.AddStringEntry("title", "ItemCathedral");
        
        Database item_treasureDebugStore = debugStore.CreateSubDB("item_treasure");
        item_treasureDebugStore.AddIntEntry("limit", 10000);
        item_treasureDebugStore.AddIntEntry("price", 1);
        item_treasureDebugStore.AddStringEntry("title", "ItemTreasure");

        Database item_largetreasureDebugStore = debugStore.CreateSubDB("item_largetreasure");
        item_largetreasureDebugStore.AddIntEntry("limit", 10000);
        item_largetreasureDebugStore.AddIntEntry("price", 1);
        item_largetreasureDebugStore.AddStringEntry("title", "ItemLargeTreasure");
        
        Database item_rockDebugStore = debugStore.CreateSubDB("item_rock");
        item_rockDebugStore.AddIntEntry("limit", 10000);
        item_rockDebugStore.AddIntEntry("price", 1);
        item_rockDebugStore.AddStringEntry("title", "ItemRock");

        Database item_mountainDebugStore = debugStore.CreateSubDB("item_mountain");
        item_mountainDebugStore.AddIntEntry("limit", 10000);
        item_mountainDebugStore.AddIntEntry("price", 1);
        item_mountainDebugStore.AddStringEntry("title", "ItemMountain");

        Database item_castleDebugStore = debugStore.CreateSubDB("item_castle");
        item_castleDebugStore.AddIntEntry("limit", 10000);
        item_castleDebugStore.AddIntEntry("price", 1);
        item_castleDebugStore.AddStringEntry("title", "ItemCastle");
        
        Database item_floatingcastleDebugStore = debugStore.CreateSubDB("item_floatingcastle");
        item_floatingcastleDebugStore.AddIntEntry("limit", 10000);
        item_floatingcastleDebugStore.AddIntEntry("price", 1);
        item_floatingcastleDebugStore.AddStringEntry("title", "ItemFloatingCastle");
        
        Database item_bearDebugStore = debugStore.CreateSubDB("item_bear");
        item_bearDebugStore.AddIntEntry("limit", 10000);
        item_bearDebugStore.AddIntEntry("price", 1);
        item_bearDebugStore.AddStringEntry("title", "ItemBear");
        
        Database item_ninjaDebugStore = debugStore.CreateSubDB("item_ninja");
        item_ninjaDebugStore.AddIntEntry("limit", 10000);
        item_ninjaDebugStore.AddIntEntry("price", 1);
        item_ninjaDebugStore.AddStringEntry("title", "ItemNinja");
        
        Database item_crystalDebugStore = debugStore.CreateSubDB("item_crystal");
        item_crystalDebugStore.AddIntEntry("limit", 10000);
        item_crystalDebugStore.AddIntEntry("price", 1);
        item_crystalDebugStore.AddStringEntry("title", "ItemCrystal");
        
        Database item_botDebugStore = debugStore.CreateSubDB("item_bomb");
        item_botDebugStore.AddIntEntry("limit", 10000);
        item_botDebugStore.AddIntEntry("price", 1);
        item_botDebugStore.AddStringEntry("title", "ItemBomb");

        Database item_triplecastleDebugStore = debugStore.CreateSubDB("item_triplecastle");
        item_triplecastleDebugStore.AddIntEntry("limit", 10000);
        item_triplecastleDebugStore.AddIntEntry("price", 1);
        item_triplecastleDebugStore.AddStringEntry("title", "ItemTripleCastle");
        /////////// END NORMAL GAME PIECES ///////////

        ///////////  GAME SKINS ///////////
        Database item_catDebugStore = debugStore.CreateSubDB("item_cat");
        // The cat, dog, pig, horse and animals entries repeat the group1 values: 15000 coins each
        // for the four animals, and 0.99 with storepurchase animals for the set.
        item_catDebugStore.AddIntEntry("limit", 10000);
        item_catDebugStore.AddIntEntry("price", 15000);
        item_catDebugStore.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        item_catDebugStore.AddIntEntry("decorative", 1);
        item_catDebugStore.AddStringEntry("title", "StoreItemCat");
        
        Database item_dogDebugStore = debugStore.CreateSubDB("item_dog");
        item_dogDebugStore.AddIntEntry("limit", 10000);
        item_dogDebugStore.AddIntEntry("price", 15000);
        item_dogDebugStore.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        item_dogDebugStore.AddIntEntry("decorative", 1);
        item_dogDebugStore.AddStringEntry("title", "StoreItemDog");
        
        Database item_pigDebugStore = debugStore.CreateSubDB("item_pig");
        item_pigDebugStore.AddIntEntry("limit", 10000);
        item_pigDebugStore.AddIntEntry("price", 15000);
        item_pigDebugStore.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        item_pigDebugStore.AddIntEntry("decorative", 1);
        item_pigDebugStore.AddStringEntry("title", "StoreItemPig");
        
        Database item_horseDebugStore = debugStore.CreateSubDB("item_horse");
        item_horseDebugStore.AddIntEntry("limit", 10000);
        item_horseDebugStore.AddIntEntry("price", 15000);
        item_horseDebugStore.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        item_horseDebugStore.AddIntEntry("decorative", 1);
        item_horseDebugStore.AddStringEntry("title", "StoreItemHorse");
        
        Database item_animalsDebugStore = debugStore.CreateSubDB("item_animals");
        item_animalsDebugStore.AddIntEntry("limit", 10000);
        item_animalsDebugStore.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        item_animalsDebugStore.AddIntEntry("decorative", 1);
        item_animalsDebugStore.AddFloatEntry("price", 0.99f);
        item_animalsDebugStore.AddStringEntry("title", "StoreItemAnimals");
        item_animalsDebugStore.AddStringEntry("storepurchase", "animals");
        
        // These use the same keys, titles and prices as group1's skin_winter and skin_winter2:
        // 20000 coins for the first, 0.99 with storepurchase winter for the second.
        Database skin_winterDebugStore = debugStore.CreateSubDB("skin_winter");
        skin_winterDebugStore.AddIntEntry("limit", 10000);
        skin_winterDebugStore.AddIntEntry("price", 20000);
        skin_winterDebugStore.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        skin_winterDebugStore.AddIntEntry("decorative", 1);
        skin_winterDebugStore.AddStringEntry("title", "StoreItemWinter");
        
        Database skin_winter2DebugStore = debugStore.CreateSubDB("skin_winter2");
        skin_winter2DebugStore.AddIntEntry("limit", 10000);
        skin_winter2DebugStore.AddIntEntry("regular_price", 0); // for discounts, if 0 or non-exists change is ignored
        skin_winter2DebugStore.AddIntEntry("decorative", 1);
        skin_winter2DebugStore.AddFloatEntry("price", 0.99f);
        skin_winter2DebugStore.AddStringEntry("title", "StoreItemWinter");
        skin_winter2DebugStore.AddStringEntry("storepurchase", "winter");
        ///////////  GAME SKINS ///////////
        
        
        Database store_boomtown = db.CreateSubDB("store_boomtown");
        // store_boomtown is a separate catalogue hung directly off the root rather than under
        // store. Its group1 holds only item_crystal, with limit 3 and price 1000, where the main
        // store's crystal has 4 and 1500. regular_price equals price here, as in the main store.
        Database group1StoreBoomtown = store_boomtown.CreateSubDB("group1");
        Database item_crystalStoreGroupBoomtown = group1StoreBoomtown.CreateSubDB("item_crystal");
        item_crystalStoreGroupBoomtown.AddIntEntry("limit", 3);
        item_crystalStoreGroupBoomtown.AddIntEntry("price", 1000);
        item_crystalStoreGroupBoomtown.AddIntEntry("regular_price", 1000); // for discounts, if 0 or non-exists change is ignored
        item_crystalStoreGroupBoomtown.AddStringEntry("title", "StoreItemCrystal");
        item_crystalStoreGroupBoomtown.AddStringEntry("description", "StoreItemCrystalDescription");
        store_boomtown.CreateSubDB("debug");
    }

    /// <summary>
    /// Returns the root filled by the constructor. The constructor builds the whole tree before it
    /// returns, so every section is present whenever DB can be read.
    /// </summary>
    public Database DB {
        get {
            return db;
        }
    }

}
