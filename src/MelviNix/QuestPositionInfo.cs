/*
 * Holds a fixed table of ball layouts, each keyed by a string of the form Position_a_b_c, and
 * turns one chosen layout into game data on request. Each value is JSON text with a balls array
 * and an optional objects array. The static initializer builds the table once, and the shown code
 * never changes it afterward. setQuestPosition looks up a key and parses its JSON. It appends one
 * FirstBallInfo per ball to the caller's list, then handles each Triangle or Cue object. For each
 * one it builds a rotation-plus-translation Matrix2D, passes that with the caller's collision list
 * to CollisionInfoObjects, and hands a CmdQOnTableObjectAdd command to FW.dispatchCmd.
 */
using System;
using System.Collections.Generic;
using Bill.Game;
using Framework;
using Shared;
using UnityEngine;
using MelviNix;

namespace MelviNix {
/// <summary>
/// All members that carry data or behaviour are static, so every caller shares one layout table no
/// matter how many instances exist. The public entry point is setQuestPosition. The table and its
/// builder are private, so a layout can only be reached through a key passed to that method.
/// </summary>
public class QuestPositionInfo
{
    /// <summary>
    /// The constructor does nothing and touches no static state. Creating an instance is not
    /// required before calling setQuestPosition, and creating one does not rebuild or reset the
    /// layout table.
    /// </summary>
    public QuestPositionInfo() {

    }    
    /// <summary>
    /// The static field initializer runs init() once, before the class is first used, so the table
    /// is complete before setQuestPosition can read it. If any Add inside init throws, for example
    /// because a key is repeated, the exception surfaces as a TypeInitializationException. After
    /// that failure, every later use of the class fails the same way, so keys in init must stay
    /// unique.
    /// </summary>
    private static Dictionary<string, string> posInfo = init();

    /// <summary>
    /// Fills the table with one Add per layout. The // lines group entries by screen, but key
    /// numbers do not follow screen order. Screen10 uses Position_2_5_* keys after Screen9's
    /// Position_3_3_* keys, and Screen13 uses Position_4_2_* after Screen12's Position_4_3_*.
    /// Lookups use the exact key string, so the order of the Add calls only matters for spotting
    /// duplicates. Inside each JSON value, property order varies between entries (ballId before
    /// pos, or pos with y before x); that is harmless because fields are read by name.
    /// </summary>
    private static Dictionary<string, string> init() {
        // Assigns the field directly rather than filling only a local. The method then returns the
        // same reference, so the field initializer's own assignment stores the dictionary that was
        // already in place. Removing this assignment while keeping the Add calls on posInfo would
        // make them run against a null field and throw a NullReferenceException during type
        // initialization.
        posInfo = new Dictionary<string, string>();
        //*************Screen1************************
        //1.Color 
        posInfo.Add("Position_0_0_1","{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"x\":539.75,\"y\":319.3},\"graphId\":\"0\"},{\"ballId\":\"7\",\"pos\":{\"x\":85.5,\"y\":109.1},\"graphId\":\"7\"}]}");
        //2.Triangle
        posInfo.Add("Position_0_0_2","{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"x\":324.75,\"y\":187.3},\"graphId\":\"0\"},{\"ballId\":\"5\",\"pos\":{\"x\":646.45,\"y\":144.1},\"graphId\":\"5\"},{\"ballId\":\"4\",\"pos\":{\"x\":114,\"y\":365.45},\"graphId\":\"4\"}]}");
        //3.Cue
        posInfo.Add("Position_0_0_3","{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"x\":381.7,\"y\":242.3},\"graphId\":\"0\"},{\"ballId\":\"3\",\"pos\":{\"x\":154.5,\"y\":107.1},\"graphId\":\"3\"},{\"ballId\":\"2\",\"pos\":{\"x\":608.95,\"y\":392.45},\"graphId\":\"2\"}]}");
        //*************Screen2************************
        //1.color noSpin
        posInfo.Add("Position_1_1_1", "{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":210.75,\"y\":276.3}},{\"graphId\":\"7\",\"ballId\":\"7\",\"pos\":{\"x\":678.45,\"y\":109.1}}],\"objects\":[{\"scaleY\":0.9999847413273545,\"rotation\":-179.99913024902344,\"type\":\"Triangle\",\"tx\":689.45,\"ty\":246.15,\"scaleX\":0.9999847413273545}]}");
        //2.color variousSpin
        posInfo.Add("Position_1_1_2", "{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":235.7,\"y\":248.55}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":92,\"y\":119.35}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":92,\"y\":384.35}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":668.95,\"y\":384.35}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":668.95,\"y\":119.35}}],\"objects\":[{\"scaleY\":1,\"rotation\":0,\"type\":\"Triangle\",\"tx\":314,\"ty\":287.05,\"scaleX\":1},{\"scaleY\":1,\"rotation\":180,\"type\":\"Triangle\",\"tx\":446,\"ty\":211.55,\"scaleX\":1}]}");
        //3.color touch
        posInfo.Add("Position_1_1_3", "{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":674.4,\"y\":392.95}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":380.95,\"y\":392.95}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":82.95,\"y\":392.95}}],\"objects\":[{\"scaleY\":1,\"rotation\":0,\"type\":\"Triangle\",\"tx\":484,\"ty\":287.05,\"scaleX\":1},{\"scaleY\":1,\"rotation\":0,\"type\":\"Triangle\",\"tx\":169.05,\"ty\":287.05,\"scaleX\":1}]}");
        //4.color coded
        posInfo.Add("Position_1_1_4", "{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":377.7,\"y\":254.3}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":84.75,\"y\":110.25}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":84.75,\"y\":388.15}},{\"graphId\":\"7\",\"ballId\":\"7\",\"pos\":{\"x\":675.7,\"y\":110.25}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":669.7,\"y\":388.15}}],\"objects\":[{\"scaleY\":0.999969482421875,\"rotation\":0,\"type\":\"Cue\",\"tx\":71.6,\"ty\":183.4,\"scaleX\":0.9999847412109375},{\"scaleY\":0.999969482421875,\"rotation\":0,\"type\":\"Cue\",\"tx\":341.6,\"ty\":307.45,\"scaleX\":0.9999847412109375}]}");
        //5.Color collision noSpin
        posInfo.Add("Position_1_1_5", "{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":332.05,\"y\":247.5}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":130.1,\"y\":351.5}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":381.05,\"y\":152.5}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":130.1,\"y\":152.5}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":381.05,\"y\":351.5}},{\"graphId\":\"3\",\"ballId\":\"13\",\"pos\":{\"x\":638.05,\"y\":351.5}},{\"graphId\":\"6\",\"ballId\":\"16\",\"pos\":{\"x\":638.05,\"y\":152.5}}],\"objects\":[{\"scaleY\":0.9999853243440124,\"rotation\":-25.532699584960938,\"type\":\"Cue\",\"tx\":238.7,\"ty\":324.45,\"scaleX\":0.9999853243440124}]}");
        //*************Screen3************************
        // side
        posInfo.Add("Position_1_2_1", "{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":226.55,\"y\":246.9}},{\"graphId\":\"13\",\"ballId\":\"13\",\"pos\":{\"x\":523.35,\"y\":247.8}},{\"graphId\":\"11\",\"ballId\":\"11\",\"pos\":{\"x\":674.5,\"y\":386.65}},{\"graphId\":\"15\",\"ballId\":\"15\",\"pos\":{\"x\":543.15,\"y\":235.9}},{\"graphId\":\"14\",\"ballId\":\"14\",\"pos\":{\"x\":543.15,\"y\":258.35}},{\"graphId\":\"16\",\"ballId\":\"16\",\"pos\":{\"x\":674.5,\"y\":114.45}}]}");
        //side Midpoint
        posInfo.Add("Position_1_2_2", "{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":385.15,\"y\":112.65}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":117.5,\"y\":359}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":264.85,\"y\":251.95}},{\"graphId\":\"7\",\"ballId\":\"7\",\"pos\":{\"x\":497.65,\"y\":251.95}},{\"graphId\":\"3\",\"ballId\":\"13\",\"pos\":{\"x\":642.45,\"y\":146.4}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":642.45,\"y\":359}},{\"graphId\":\"6\",\"ballId\":\"16\",\"pos\":{\"x\":117.5,\"y\":146.4}}],\"objects\":[{\"scaleY\":0.9999847413273545,\"rotation\":90.00175476074219,\"type\":\"Triangle\",\"tx\":222.5,\"ty\":184.45,\"scaleX\":0.9999847413273545},{\"scaleY\":0.9999847413273545,\"rotation\":-89.99824523925781,\"type\":\"Triangle\",\"tx\":537.45,\"ty\":316.6,\"scaleX\":0.9999847413273545}]}");
        // middle
        posInfo.Add("Position_1_2_3", "{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":379.65,\"y\":248.55}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":92,\"y\":119.35}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":92,\"y\":384.35}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":668.95,\"y\":384.35}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":668.95,\"y\":119.35}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":534.45,\"y\":248.55}},{\"graphId\":\"3\",\"ballId\":\"13\",\"pos\":{\"x\":219.5,\"y\":248.55}}],\"objects\":[{\"scaleY\":1,\"rotation\":0,\"type\":\"Triangle\",\"tx\":314,\"ty\":287.05,\"scaleX\":1},{\"scaleY\":1,\"rotation\":180,\"type\":\"Triangle\",\"tx\":446,\"ty\":211.55,\"scaleX\":1}]}");
        //*************Screen4************************
        //1.side noWall
        posInfo.Add("Position_2_1_1", "{\"balls\":[{\"graphId\":\"0\",\"pos\":{\"x\":181.2,\"y\":234.5},\"ballId\":\"0\"},{\"graphId\":\"1\",\"pos\":{\"x\":381.2,\"y\":109.05},\"ballId\":\"1\"},{\"graphId\":\"2\",\"pos\":{\"x\":381.2,\"y\":389.35},\"ballId\":\"2\"}],\"objects\":[{\"scaleY\":1,\"rotation\":0,\"type\":\"Triangle\",\"tx\":314,\"ty\":187.05,\"scaleX\":1}]}");
        //2.side wall
        posInfo.Add("Position_2_1_2", "{\"balls\":[{\"graphId\":\"0\",\"pos\":{\"x\":560.1,\"y\":221.55},\"ballId\":\"0\"},{\"graphId\":\"5\",\"pos\":{\"x\":643.5,\"y\":106.55},\"ballId\":\"5\"},{\"graphId\":\"6\",\"pos\":{\"x\":657.3,\"y\":129.2},\"ballId\":\"6\"},{\"graphId\":\"7\",\"pos\":{\"x\":681.25,\"y\":141.6},\"ballId\":\"7\"}]}");
        //3.mid noWall
        posInfo.Add("Position_2_1_3", "{\"balls\":[{\"graphId\":\"0\",\"pos\":{\"x\":379.35,\"y\":312.4},\"ballId\":\"0\"},{\"graphId\":\"3\",\"pos\":{\"x\":282.45,\"y\":108.15},\"ballId\":\"3\"},{\"graphId\":\"6\",\"pos\":{\"x\":675.4,\"y\":108.15},\"ballId\":\"6\"}],\"objects\":[{\"scaleY\":0.999969482421875,\"rotation\":0,\"type\":\"Cue\",\"tx\":196.45,\"ty\":125.9,\"scaleX\":0.999969482421875}]}");
        //4.mid wall
        posInfo.Add("Position_2_1_4", "{\"balls\":[{\"graphId\":\"0\",\"pos\":{\"x\":147,\"y\":240.2},\"ballId\":\"0\"},{\"graphId\":\"7\",\"pos\":{\"x\":674.75,\"y\":112.4},\"ballId\":\"7\"},{\"graphId\":\"4\",\"pos\":{\"x\":182.85,\"y\":229.2},\"ballId\":\"4\"}]}");
        //5.all wall
        posInfo.Add("Position_2_1_5", "{\"balls\":[{\"graphId\":\"0\",\"pos\":{\"x\":145,\"y\":271.4},\"ballId\":\"0\"},{\"graphId\":\"7\",\"pos\":{\"x\":664,\"y\":107.15},\"ballId\":\"7\"},{\"graphId\":\"4\",\"pos\":{\"x\":679.8,\"y\":122.95},\"ballId\":\"4\"},{\"graphId\":\"5\",\"pos\":{\"x\":377.8,\"y\":134.6},\"ballId\":\"5\"}]}");
        //6.mid & side
        posInfo.Add("Position_2_1_6", "{\"balls\":[{\"graphId\":\"0\",\"pos\":{\"x\":226.55,\"y\":246.9},\"ballId\":\"0\"},{\"graphId\":\"2\",\"pos\":{\"x\":523.35,\"y\":247.8},\"ballId\":\"2\"},{\"graphId\":\"5\",\"pos\":{\"x\":674.5,\"y\":386.65},\"ballId\":\"5\"},{\"graphId\":\"3\",\"pos\":{\"x\":543.15,\"y\":235.9},\"ballId\":\"3\"},{\"graphId\":\"6\",\"pos\":{\"x\":543.15,\"y\":258.35},\"ballId\":\"6\"}]}");
        //*************Screen5************************
        //1.linear_Side
        posInfo.Add("Position_2_2_1", "{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"x\":155.7,\"y\":246.6},\"graphId\":\"0\"},{\"ballId\":\"3\",\"pos\":{\"x\":647.65,\"y\":175.6},\"graphId\":\"3\"},{\"ballId\":\"2\",\"pos\":{\"x\":628.35,\"y\":164.15},\"graphId\":\"2\"},{\"ballId\":\"5\",\"pos\":{\"x\":647.65,\"y\":335.2},\"graphId\":\"5\"},{\"ballId\":\"7\",\"pos\":{\"x\":628.15,\"y\":346.65},\"graphId\":\"7\"},{\"ballId\":\"1\",\"pos\":{\"x\":647.65,\"y\":152.6},\"graphId\":\"1\"},{\"ballId\":\"6\",\"pos\":{\"x\":647.65,\"y\":357.7},\"graphId\":\"6\"}],\"objects\":[{\"scaleY\":0.9999847413273545,\"rotation\":90.00175476074219,\"type\":\"Triangle\",\"tx\":650.5,\"ty\":184.45,\"scaleX\":0.9999847413273545}]}");
        //2.linear_Mid
        posInfo.Add("Position_2_2_2", "{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"x\":130.7,\"y\":251.65},\"graphId\":\"0\"},{\"ballId\":\"3\",\"pos\":{\"x\":352.65,\"y\":246.6},\"graphId\":\"3\"},{\"ballId\":\"2\",\"pos\":{\"x\":318.65,\"y\":326.95},\"graphId\":\"2\"},{\"ballId\":\"1\",\"pos\":{\"x\":441.65,\"y\":326.95},\"graphId\":\"1\"},{\"ballId\":\"13\",\"pos\":{\"x\":381.55,\"y\":246.6},\"graphId\":\"3\"},{\"ballId\":\"12\",\"pos\":{\"x\":441.65,\"y\":173.6},\"graphId\":\"2\"},{\"ballId\":\"11\",\"pos\":{\"x\":318.65,\"y\":173.6},\"graphId\":\"1\"},{\"ballId\":\"23\",\"pos\":{\"x\":410.45,\"y\":246.6},\"graphId\":\"3\"}],\"objects\":[{\"scaleY\":0.9999847413273545,\"rotation\":-179.99913024902344,\"type\":\"Triangle\",\"tx\":444.85,\"ty\":390.85,\"scaleX\":0.9999847413273545},{\"scaleY\":0.9999847413273545,\"rotation\":0.0008697509765625,\"type\":\"Triangle\",\"tx\":315.1,\"ty\":107.9,\"scaleX\":0.9999847413273545}]}");
        //3.linear_Side
        posInfo.Add("Position_2_2_3", "{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"x\":232.7,\"y\":182.65},\"graphId\":\"0\"},{\"ballId\":\"3\",\"pos\":{\"x\":503.65,\"y\":193.9},\"graphId\":\"3\"},{\"ballId\":\"2\",\"pos\":{\"x\":483.65,\"y\":182.65},\"graphId\":\"2\"},{\"ballId\":\"1\",\"pos\":{\"x\":503.65,\"y\":171.3},\"graphId\":\"1\"},{\"ballId\":\"13\",\"pos\":{\"x\":243.5,\"y\":342.9},\"graphId\":\"3\"},{\"ballId\":\"12\",\"pos\":{\"x\":263.3,\"y\":331.65},\"graphId\":\"2\"},{\"ballId\":\"11\",\"pos\":{\"x\":243.5,\"y\":320.3},\"graphId\":\"1\"}],\"objects\":[{\"scaleY\":1,\"rotation\":0,\"type\":\"Cue\",\"tx\":217.15,\"ty\":248.7,\"scaleX\":1}]}");
        //*************Screen6************************
        //1.cross_irregular
        posInfo.Add("Position_2_3_1", "{\"balls\":[{\"pos\":{\"x\":380.05,\"y\":244.1},\"graphId\":\"0\",\"ballId\":\"0\"},{\"pos\":{\"x\":380.05,\"y\":138.05},\"graphId\":\"3\",\"ballId\":\"3\"},{\"pos\":{\"x\":380.05,\"y\":326.1},\"graphId\":\"4\",\"ballId\":\"4\"},{\"pos\":{\"x\":380.05,\"y\":394.1},\"graphId\":\"6\",\"ballId\":\"6\"},{\"pos\":{\"x\":380.05,\"y\":106.5},\"graphId\":\"6\",\"ballId\":\"16\"},{\"pos\":{\"x\":380.05,\"y\":171.05},\"graphId\":\"4\",\"ballId\":\"14\"},{\"pos\":{\"x\":380.05,\"y\":359.1},\"graphId\":\"3\",\"ballId\":\"13\"}]}");
        //2.cross_regular
        posInfo.Add("Position_2_3_2", "{\"balls\":[{\"pos\":{\"x\":380.55,\"y\":260.9},\"graphId\":\"0\",\"ballId\":\"0\"},{\"pos\":{\"x\":82.65,\"y\":105.5},\"graphId\":\"3\",\"ballId\":\"3\"},{\"pos\":{\"x\":678.55,\"y\":394.1},\"graphId\":\"4\",\"ballId\":\"4\"},{\"pos\":{\"x\":380.55,\"y\":394.1},\"graphId\":\"1\",\"ballId\":\"1\"},{\"pos\":{\"x\":380.55,\"y\":105.5},\"graphId\":\"6\",\"ballId\":\"6\"},{\"pos\":{\"x\":82.65,\"y\":394.1},\"graphId\":\"4\",\"ballId\":\"14\"},{\"pos\":{\"x\":678.55,\"y\":105.5},\"graphId\":\"3\",\"ballId\":\"13\"}]}");
        //3.parallel4
        posInfo.Add("Position_2_3_3", "{\"balls\":[{\"pos\":{\"x\":379.05,\"y\":247.5},\"graphId\":\"0\",\"ballId\":\"0\"},{\"pos\":{\"x\":83.1,\"y\":109.5},\"graphId\":\"3\",\"ballId\":\"3\"},{\"pos\":{\"x\":83.1,\"y\":391.55},\"graphId\":\"6\",\"ballId\":\"6\"},{\"pos\":{\"x\":379.05,\"y\":317.9},\"graphId\":\"5\",\"ballId\":\"5\"},{\"pos\":{\"x\":679.05,\"y\":391.55},\"graphId\":\"3\",\"ballId\":\"13\"},{\"pos\":{\"x\":679.05,\"y\":109.5},\"graphId\":\"6\",\"ballId\":\"16\"},{\"pos\":{\"x\":379.05,\"y\":173.15},\"graphId\":\"4\",\"ballId\":\"4\"},{\"pos\":{\"x\":379.05,\"y\":203.5},\"graphId\":\"2\",\"ballId\":\"2\"},{\"pos\":{\"x\":379.05,\"y\":289.5},\"graphId\":\"2\",\"ballId\":\"12\"}]}");
        //4.parallel5
        posInfo.Add("Position_2_3_4", "{\"balls\":[{\"pos\":{\"x\":380.55,\"y\":260.9},\"graphId\":\"0\",\"ballId\":\"0\"},{\"pos\":{\"x\":393.6,\"y\":143.05},\"graphId\":\"3\",\"ballId\":\"3\"},{\"pos\":{\"x\":393.6,\"y\":353.1},\"graphId\":\"4\",\"ballId\":\"4\"},{\"pos\":{\"x\":380.55,\"y\":394.1},\"graphId\":\"1\",\"ballId\":\"1\"},{\"pos\":{\"x\":379.55,\"y\":106.5},\"graphId\":\"6\",\"ballId\":\"6\"},{\"pos\":{\"x\":365.55,\"y\":353.1},\"graphId\":\"4\",\"ballId\":\"14\"},{\"pos\":{\"x\":365.55,\"y\":143.05},\"graphId\":\"3\",\"ballId\":\"13\"}]}");
        //5.parallel7
        posInfo.Add("Position_2_3_5", "{\"balls\":[{\"pos\":{\"x\":180.7,\"y\":254.3},\"graphId\":\"0\",\"ballId\":\"0\"},{\"pos\":{\"x\":555.7,\"y\":345.15},\"graphId\":\"6\",\"ballId\":\"6\"},{\"pos\":{\"x\":585.7,\"y\":356.15},\"graphId\":\"2\",\"ballId\":\"2\"},{\"pos\":{\"x\":525.7,\"y\":169.2},\"graphId\":\"7\",\"ballId\":\"7\"},{\"pos\":{\"x\":555.7,\"y\":158.2},\"graphId\":\"3\",\"ballId\":\"3\"},{\"pos\":{\"x\":525.7,\"y\":334.15},\"graphId\":\"4\",\"ballId\":\"4\"},{\"pos\":{\"x\":585.7,\"y\":147.2},\"graphId\":\"5\",\"ballId\":\"5\"}],\"objects\":[{\"scaleY\":0.9999410690604941,\"rotation\":-21.186508178710938,\"type\":\"Cue\",\"tx\":364.45,\"ty\":249.6,\"scaleX\":0.9999608110408179},{\"scaleY\":0.9999150794496345,\"rotation\":20.496994018554688,\"type\":\"Cue\",\"tx\":363.6,\"ty\":255.25,\"scaleX\":0.9999043929554712}]}");
        //*************Screen7************************
        //1.sideSparse
        posInfo.Add("Position_3_1_1", "{\"balls\":[{\"ballId\":\"0\",\"graphId\":\"0\",\"pos\":{\"x\":127.55,\"y\":371.85}},{\"ballId\":\"9\",\"graphId\":\"9\",\"pos\":{\"x\":429.3,\"y\":224.35}},{\"ballId\":\"5\",\"graphId\":\"5\",\"pos\":{\"x\":491.6,\"y\":193.95}},{\"ballId\":\"10\",\"graphId\":\"10\",\"pos\":{\"x\":460.4,\"y\":209.15}},{\"ballId\":\"11\",\"graphId\":\"11\",\"pos\":{\"x\":367.1,\"y\":254.75}},{\"ballId\":\"12\",\"graphId\":\"12\",\"pos\":{\"x\":398.2,\"y\":239.55}},{\"ballId\":\"13\",\"graphId\":\"13\",\"pos\":{\"x\":304.9,\"y\":285.15}},{\"ballId\":\"14\",\"graphId\":\"14\",\"pos\":{\"x\":336,\"y\":269.95}},{\"ballId\":\"15\",\"graphId\":\"15\",\"pos\":{\"x\":242.7,\"y\":315.55}},{\"ballId\":\"16\",\"graphId\":\"16\",\"pos\":{\"x\":273.8,\"y\":300.35}},{\"ballId\":\"4\",\"graphId\":\"4\",\"pos\":{\"x\":211.6,\"y\":330.9}}]}");
        //2.midSparse
        posInfo.Add("Position_3_1_2", "{\"balls\":[{\"ballId\":\"0\",\"graphId\":\"0\",\"pos\":{\"x\":128.75,\"y\":388.5}},{\"ballId\":\"4\",\"graphId\":\"4\",\"pos\":{\"x\":379.45,\"y\":272.45}},{\"ballId\":\"15\",\"graphId\":\"15\",\"pos\":{\"x\":379.45,\"y\":295.45}},{\"ballId\":\"2\",\"graphId\":\"2\",\"pos\":{\"x\":379.45,\"y\":109.45}}]}");
        //3.sideCornor
        posInfo.Add("Position_3_1_3", "{\"balls\":[{\"ballId\":\"0\",\"graphId\":\"0\",\"pos\":{\"x\":146.75,\"y\":250.65}},{\"ballId\":\"4\",\"graphId\":\"4\",\"pos\":{\"x\":668.2,\"y\":389.5}},{\"ballId\":\"15\",\"graphId\":\"15\",\"pos\":{\"x\":298.45,\"y\":389.5}},{\"ballId\":\"2\",\"graphId\":\"2\",\"pos\":{\"x\":271.45,\"y\":389.5}}]}");
        //4.midCornor
        posInfo.Add("Position_3_1_4", "{\"balls\":[{\"ballId\":\"0\",\"graphId\":\"0\",\"pos\":{\"x\":81.7,\"y\":254.7}},{\"ballId\":\"9\",\"graphId\":\"9\",\"pos\":{\"x\":81.7,\"y\":344.7}},{\"ballId\":\"1\",\"graphId\":\"1\",\"pos\":{\"x\":81.7,\"y\":395.7}},{\"ballId\":\"15\",\"graphId\":\"15\",\"pos\":{\"x\":111.5,\"y\":344.7}},{\"ballId\":\"14\",\"graphId\":\"14\",\"pos\":{\"x\":143.5,\"y\":344.7}},{\"ballId\":\"11\",\"graphId\":\"11\",\"pos\":{\"x\":81.7,\"y\":172.45}},{\"ballId\":\"2\",\"graphId\":\"2\",\"pos\":{\"x\":81.7,\"y\":108.45}},{\"ballId\":\"10\",\"graphId\":\"10\",\"pos\":{\"x\":111.5,\"y\":172.45}},{\"ballId\":\"12\",\"graphId\":\"12\",\"pos\":{\"x\":143.5,\"y\":172.45}}]}");
        //5.Cluster
        posInfo.Add("Position_3_1_5", "{\"balls\":[{\"ballId\":\"0\",\"graphId\":\"0\",\"pos\":{\"x\":379.75,\"y\":231}},{\"ballId\":\"1\",\"graphId\":\"1\",\"pos\":{\"x\":333.1,\"y\":377.95}},{\"ballId\":\"11\",\"graphId\":\"11\",\"pos\":{\"x\":366.75,\"y\":377.95}},{\"ballId\":\"3\",\"graphId\":\"3\",\"pos\":{\"x\":423.4,\"y\":377.95}},{\"ballId\":\"10\",\"graphId\":\"10\",\"pos\":{\"x\":391.75,\"y\":377.95}}]}");
        //6.Concrete
        posInfo.Add("Position_3_1_6", "{\"balls\":[{\"ballId\":\"0\",\"graphId\":\"0\",\"pos\":{\"x\":226.55,\"y\":246.9}},{\"ballId\":\"15\",\"graphId\":\"15\",\"pos\":{\"x\":523.35,\"y\":247.8}},{\"ballId\":\"5\",\"graphId\":\"5\",\"pos\":{\"x\":674.5,\"y\":386.65}},{\"ballId\":\"14\",\"graphId\":\"14\",\"pos\":{\"x\":543.15,\"y\":235.9}},{\"ballId\":\"16\",\"graphId\":\"16\",\"pos\":{\"x\":543.15,\"y\":258.35}},{\"ballId\":\"10\",\"graphId\":\"10\",\"pos\":{\"x\":563.3,\"y\":224.9}},{\"ballId\":\"11\",\"graphId\":\"11\",\"pos\":{\"x\":563.3,\"y\":247.35}},{\"ballId\":\"2\",\"graphId\":\"2\",\"pos\":{\"x\":563.3,\"y\":269.8}}]}");
        //7.ALL
        posInfo.Add("Position_3_1_7", "{\"balls\":[{\"ballId\":\"0\",\"graphId\":\"0\",\"pos\":{\"x\":379.9,\"y\":346.65}},{\"ballId\":\"9\",\"graphId\":\"9\",\"pos\":{\"x\":358.35,\"y\":139.8}},{\"ballId\":\"5\",\"graphId\":\"5\",\"pos\":{\"x\":379.9,\"y\":110.55}},{\"ballId\":\"10\",\"graphId\":\"10\",\"pos\":{\"x\":401.45,\"y\":139.8}},{\"ballId\":\"11\",\"graphId\":\"11\",\"pos\":{\"x\":358.35,\"y\":182.8}},{\"ballId\":\"12\",\"graphId\":\"12\",\"pos\":{\"x\":401.45,\"y\":182.8}},{\"ballId\":\"13\",\"graphId\":\"13\",\"pos\":{\"x\":358.35,\"y\":223.8}},{\"ballId\":\"14\",\"graphId\":\"14\",\"pos\":{\"x\":401.45,\"y\":223.8}},{\"ballId\":\"15\",\"graphId\":\"15\",\"pos\":{\"x\":358.35,\"y\":266.85}},{\"ballId\":\"16\",\"graphId\":\"16\",\"pos\":{\"x\":401.45,\"y\":266.85}},{\"ballId\":\"2\",\"graphId\":\"2\",\"pos\":{\"x\":379.9,\"y\":298.6}}]}");
        //*************Screen8************************
        //1.irregular_sideSparse
        posInfo.Add("Position_3_2_1", "{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"y\":246.55,\"x\":380.15},\"graphId\":\"0\"},{\"ballId\":\"11\",\"pos\":{\"y\":235.1,\"x\":543.8},\"graphId\":\"11\"},{\"ballId\":\"1\",\"pos\":{\"y\":246.55,\"x\":524.15},\"graphId\":\"1\"},{\"ballId\":\"12\",\"pos\":{\"y\":258.1,\"x\":543.8},\"graphId\":\"12\"},{\"ballId\":\"6\",\"pos\":{\"y\":246.55,\"x\":563.55},\"graphId\":\"6\"},{\"ballId\":\"2\",\"pos\":{\"y\":235.1,\"x\":218.4},\"graphId\":\"2\"},{\"ballId\":\"15\",\"pos\":{\"y\":246.55,\"x\":198.75},\"graphId\":\"15\"},{\"ballId\":\"7\",\"pos\":{\"y\":258.1,\"x\":218.4},\"graphId\":\"7\"},{\"ballId\":\"16\",\"pos\":{\"y\":246.55,\"x\":238.15},\"graphId\":\"16\"}]}");
        //2.irregular_AlmostStanding
        posInfo.Add("Position_3_2_2", "{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"y\":246.55,\"x\":380.15},\"graphId\":\"0\"},{\"ballId\":\"11\",\"pos\":{\"y\":235.1,\"x\":543.8},\"graphId\":\"11\"},{\"ballId\":\"1\",\"pos\":{\"y\":246.55,\"x\":524.15},\"graphId\":\"1\"},{\"ballId\":\"12\",\"pos\":{\"y\":258.1,\"x\":543.8},\"graphId\":\"12\"},{\"ballId\":\"5\",\"pos\":{\"y\":347.6,\"x\":380.15},\"graphId\":\"5\"},{\"ballId\":\"2\",\"pos\":{\"y\":235.1,\"x\":218.4},\"graphId\":\"2\"},{\"ballId\":\"15\",\"pos\":{\"y\":151.55,\"x\":380.15},\"graphId\":\"15\"},{\"ballId\":\"7\",\"pos\":{\"y\":258.1,\"x\":218.4},\"graphId\":\"7\"},{\"ballId\":\"16\",\"pos\":{\"y\":246.55,\"x\":238.15},\"graphId\":\"16\"},{\"ballId\":\"4\",\"pos\":{\"y\":367.2,\"x\":391.35},\"graphId\":\"4\"},{\"ballId\":\"9\",\"pos\":{\"y\":367.2,\"x\":369.15},\"graphId\":\"9\"},{\"ballId\":\"6\",\"pos\":{\"y\":131.95,\"x\":391.35},\"graphId\":\"6\"},{\"ballId\":\"14\",\"pos\":{\"y\":131.95,\"x\":369.15},\"graphId\":\"14\"}]}");
        //3.irregular_Rose
        posInfo.Add("Position_3_2_3", "{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"y\":246.55,\"x\":208.1},\"graphId\":\"0\"},{\"ballId\":\"11\",\"pos\":{\"y\":236,\"x\":544},\"graphId\":\"11\"},{\"ballId\":\"1\",\"pos\":{\"y\":247.35,\"x\":524.15},\"graphId\":\"1\"},{\"ballId\":\"12\",\"pos\":{\"y\":258.65,\"x\":544},\"graphId\":\"12\"},{\"ballId\":\"6\",\"pos\":{\"y\":224.7,\"x\":563.85},\"graphId\":\"6\"},{\"ballId\":\"2\",\"pos\":{\"y\":202.1,\"x\":603.6},\"graphId\":\"2\"},{\"ballId\":\"15\",\"pos\":{\"y\":281.25,\"x\":583.7},\"graphId\":\"15\"},{\"ballId\":\"7\",\"pos\":{\"y\":269.95,\"x\":563.85},\"graphId\":\"7\"},{\"ballId\":\"16\",\"pos\":{\"y\":213.4,\"x\":583.7},\"graphId\":\"16\"},{\"ballId\":\"3\",\"pos\":{\"y\":292.6,\"x\":603.6},\"graphId\":\"3\"},{\"ballId\":\"9\",\"pos\":{\"y\":224.7,\"x\":603.6},\"graphId\":\"9\"},{\"ballId\":\"13\",\"pos\":{\"y\":269.9,\"x\":603.6},\"graphId\":\"13\"},{\"ballId\":\"4\",\"pos\":{\"y\":247.3,\"x\":603.6},\"graphId\":\"4\"}]}");
        //*************Screen9*************************
        //1.UShape_Corner
        posInfo.Add("Position_3_3_1", "{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"y\":254.3,\"x\":180.7},\"graphId\":\"0\"},{\"ballId\":\"6\",\"pos\":{\"y\":366.15,\"x\":651.7},\"graphId\":\"6\"},{\"ballId\":\"2\",\"pos\":{\"y\":388.15,\"x\":673.7},\"graphId\":\"2\"},{\"ballId\":\"3\",\"pos\":{\"y\":133.7,\"x\":651.7},\"graphId\":\"3\"},{\"ballId\":\"5\",\"pos\":{\"y\":111.7,\"x\":673.7},\"graphId\":\"5\"},{\"ballId\":\"16\",\"pos\":{\"y\":133.7,\"x\":107.45},\"graphId\":\"6\"},{\"ballId\":\"4\",\"pos\":{\"y\":111.7,\"x\":85.45},\"graphId\":\"4\"},{\"ballId\":\"7\",\"pos\":{\"y\":388.15,\"x\":85.45},\"graphId\":\"7\"},{\"ballId\":\"13\",\"pos\":{\"y\":366.15,\"x\":107.45},\"graphId\":\"3\"}]}");
        //2.ai7-0
        posInfo.Add("Position_3_3_2","{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"y\":260.9,\"x\":381.55},\"graphId\":\"0\"},{\"ballId\":\"2\",\"pos\":{\"y\":184.65,\"x\":381.55},\"graphId\":\"2\"},{\"ballId\":\"3\",\"pos\":{\"y\":149.5,\"x\":337.55},\"graphId\":\"3\"},{\"ballId\":\"4\",\"pos\":{\"y\":127.5,\"x\":403.55},\"graphId\":\"4\"},{\"ballId\":\"1\",\"pos\":{\"y\":145.05,\"x\":381.55},\"graphId\":\"1\"},{\"ballId\":\"6\",\"pos\":{\"y\":105.5,\"x\":381.55},\"graphId\":\"6\"},{\"ballId\":\"14\",\"pos\":{\"y\":127.5,\"x\":359.55},\"graphId\":\"4\"},{\"ballId\":\"13\",\"pos\":{\"y\":149.5,\"x\":425.55},\"graphId\":\"3\"}]}");
        //3.ai7-1
        posInfo.Add("Position_3_3_3", "{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"y\":141.35,\"x\":215.35},\"graphId\":\"0\"},{\"ballId\":\"5\",\"pos\":{\"y\":376.7,\"x\":336.7},\"graphId\":\"5\"},{\"ballId\":\"6\",\"pos\":{\"y\":357.7,\"x\":310.9},\"graphId\":\"6\"},{\"ballId\":\"3\",\"pos\":{\"y\":338.75,\"x\":285.1},\"graphId\":\"3\"},{\"ballId\":\"15\",\"pos\":{\"y\":160.85,\"x\":472.75},\"graphId\":\"5\"},{\"ballId\":\"16\",\"pos\":{\"y\":141.85,\"x\":446.95},\"graphId\":\"6\"},{\"ballId\":\"13\",\"pos\":{\"y\":122.9,\"x\":421.15},\"graphId\":\"3\"}],\"objects\":[{\"scaleX\":0.9999257043577332,\"scaleY\":0.9999347878311652,\"type\":\"Cue\",\"ty\":402.9,\"rotation\":-143.46678161621094,\"tx\":347.7},{\"scaleX\":0.9999470483694979,\"scaleY\":0.9999379650074411,\"type\":\"Cue\",\"ty\":94.7,\"rotation\":36.53321838378906,\"tx\":407.6}]}");
        //4.ai7-2
        posInfo.Add("Position_3_3_4", "{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"y\":247.5,\"x\":379.05},\"graphId\":\"0\"},{\"ballId\":\"3\",\"pos\":{\"y\":109.5,\"x\":83.1},\"graphId\":\"3\"},{\"ballId\":\"2\",\"pos\":{\"y\":247.5,\"x\":523.05},\"graphId\":\"2\"},{\"ballId\":\"6\",\"pos\":{\"y\":391.55,\"x\":83.1},\"graphId\":\"6\"},{\"ballId\":\"5\",\"pos\":{\"y\":235.85,\"x\":542.6},\"graphId\":\"5\"},{\"ballId\":\"13\",\"pos\":{\"y\":391.55,\"x\":679.05},\"graphId\":\"3\"},{\"ballId\":\"16\",\"pos\":{\"y\":109.5,\"x\":679.05},\"graphId\":\"6\"},{\"ballId\":\"4\",\"pos\":{\"y\":259.15,\"x\":542.6},\"graphId\":\"4\"},{\"ballId\":\"12\",\"pos\":{\"y\":109.5,\"x\":379.05},\"graphId\":\"2\"},{\"ballId\":\"22\",\"pos\":{\"y\":391.55,\"x\":379.05},\"graphId\":\"2\"}]}");
        //5.ai7-3
        posInfo.Add("Position_3_3_5", "{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"y\":254.3,\"x\":377.7},\"graphId\":\"0\"},{\"ballId\":\"6\",\"pos\":{\"y\":203.25,\"x\":377.7},\"graphId\":\"6\"},{\"ballId\":\"2\",\"pos\":{\"y\":388.15,\"x\":84.75},\"graphId\":\"2\"},{\"ballId\":\"7\",\"pos\":{\"y\":110.25,\"x\":379.7},\"graphId\":\"7\"},{\"ballId\":\"4\",\"pos\":{\"y\":388.15,\"x\":669.7},\"graphId\":\"4\"},{\"ballId\":\"3\",\"pos\":{\"y\":279.6,\"x\":313.45},\"graphId\":\"3\"},{\"ballId\":\"5\",\"pos\":{\"y\":276.3,\"x\":438.45},\"graphId\":\"5\"}],\"objects\":[{\"scaleX\":0.9999699090969597,\"scaleY\":0.9999699090969597,\"type\":\"Cue\",\"ty\":307.8,\"rotation\":-141.99647521972656,\"tx\":688.5},{\"scaleX\":0.9999654507116993,\"scaleY\":0.9999654507116993,\"type\":\"Cue\",\"ty\":308,\"rotation\":-37.80540466308594,\"tx\":73.75}]}");
        //6.ai7-4
        posInfo.Add("Position_3_3_6", "{\"balls\":[{\"ballId\":\"0\",\"pos\":{\"y\":262.05,\"x\":380.65},\"graphId\":\"0\"},{\"ballId\":\"1\",\"pos\":{\"y\":165.05,\"x\":375.8},\"graphId\":\"1\"},{\"ballId\":\"5\",\"pos\":{\"y\":107.8,\"x\":281.85},\"graphId\":\"5\"},{\"ballId\":\"2\",\"pos\":{\"y\":149.45,\"x\":320.15},\"graphId\":\"2\"},{\"ballId\":\"15\",\"pos\":{\"y\":107.15,\"x\":469.3},\"graphId\":\"5\"},{\"ballId\":\"12\",\"pos\":{\"y\":148.4,\"x\":432.3},\"graphId\":\"2\"},{\"ballId\":\"11\",\"pos\":{\"y\":107.8,\"x\":83.5},\"graphId\":\"1\"},{\"ballId\":\"21\",\"pos\":{\"y\":107.15,\"x\":678.45},\"graphId\":\"1\"},{\"ballId\":\"22\",\"pos\":{\"y\":393.6,\"x\":380.65},\"graphId\":\"2\"}]}");
        //*************Screen10*************************
        //1.2021-0
        posInfo.Add("Position_2_5_1","{\"balls\":[{\"pos\":{\"x\":171.7,\"y\":258.55},\"graphId\":\"0\",\"ballId\":\"0\"},{\"pos\":{\"x\":295.95,\"y\":194.1},\"graphId\":\"6\",\"ballId\":\"6\"},{\"pos\":{\"x\":466.95,\"y\":194.1},\"graphId\":\"4\",\"ballId\":\"4\"},{\"pos\":{\"x\":379.45,\"y\":346.5},\"graphId\":\"3\",\"ballId\":\"3\"}],\"objects\":[{\"scaleY\":1,\"rotation\":0,\"type\":\"Triangle\",\"tx\":314,\"ty\":183.1,\"scaleX\":1}]}");
        //2.2021-1
        posInfo.Add("Position_2_5_2","{\"balls\":[{\"pos\":{\"x\":379.15,\"y\":247.1},\"graphId\":\"0\",\"ballId\":\"0\"},{\"pos\":{\"x\":203.7,\"y\":106.6},\"graphId\":\"3\",\"ballId\":\"3\"},{\"pos\":{\"x\":544.1,\"y\":106.6},\"graphId\":\"2\",\"ballId\":\"2\"},{\"pos\":{\"x\":203.7,\"y\":391.5},\"graphId\":\"2\",\"ballId\":\"12\"},{\"pos\":{\"x\":544.1,\"y\":391.5},\"graphId\":\"1\",\"ballId\":\"1\"}],\"objects\":[{\"scaleY\":0.9999847413273545,\"rotation\":0.0008697509765625,\"type\":\"Triangle\",\"tx\":314.65,\"ty\":286.5,\"scaleX\":0.9999847413273545},{\"scaleY\":0.9999847413273545,\"rotation\":-179.99913024902344,\"type\":\"Triangle\",\"tx\":446.65,\"ty\":211.6,\"scaleX\":0.9999847413273545}]}");
        //3.2021-2
        posInfo.Add("Position_2_5_3","{\"balls\":[{\"pos\":{\"x\":211.7,\"y\":388.15},\"graphId\":\"0\",\"ballId\":\"0\"},{\"pos\":{\"x\":84.75,\"y\":110.25},\"graphId\":\"6\",\"ballId\":\"6\"},{\"pos\":{\"x\":84.75,\"y\":388.15},\"graphId\":\"2\",\"ballId\":\"2\"},{\"pos\":{\"x\":379.7,\"y\":104.25},\"graphId\":\"7\",\"ballId\":\"7\"},{\"pos\":{\"x\":379.7,\"y\":244.1},\"graphId\":\"1\",\"ballId\":\"1\"},{\"pos\":{\"x\":379.7,\"y\":395.15},\"graphId\":\"4\",\"ballId\":\"4\"},{\"pos\":{\"x\":676.45,\"y\":388.15},\"graphId\":\"3\",\"ballId\":\"3\"},{\"pos\":{\"x\":676.45,\"y\":110.25},\"graphId\":\"5\",\"ballId\":\"5\"}],\"objects\":[{\"scaleY\":0.7932739310643577,\"rotation\":89.99212646484375,\"type\":\"Cue\",\"tx\":230.7,\"ty\":127.85,\"scaleX\":0.7932739329721465},{\"scaleY\":0.7932739310643577,\"rotation\":-90.00787353515625,\"type\":\"Cue\",\"tx\":544.1,\"ty\":370.9,\"scaleX\":0.7932739329721465}]}");
        //4.2021-3
        posInfo.Add("Position_2_5_4","{\"balls\":[{\"pos\":{\"x\":385.15,\"y\":112.65},\"graphId\":\"0\",\"ballId\":\"0\"},{\"pos\":{\"x\":250.25,\"y\":318},\"graphId\":\"3\",\"ballId\":\"3\"},{\"pos\":{\"x\":457.65,\"y\":209},\"graphId\":\"2\",\"ballId\":\"2\"},{\"pos\":{\"x\":316.85,\"y\":209},\"graphId\":\"7\",\"ballId\":\"7\"},{\"pos\":{\"x\":316.85,\"y\":282.95},\"graphId\":\"2\",\"ballId\":\"12\"},{\"pos\":{\"x\":385.15,\"y\":247.1},\"graphId\":\"1\",\"ballId\":\"1\"},{\"pos\":{\"x\":457.65,\"y\":282.95},\"graphId\":\"7\",\"ballId\":\"17\"},{\"pos\":{\"x\":521.6,\"y\":175.4},\"graphId\":\"3\",\"ballId\":\"13\"},{\"pos\":{\"x\":521.6,\"y\":318},\"graphId\":\"6\",\"ballId\":\"6\"},{\"pos\":{\"x\":250.25,\"y\":175.4},\"graphId\":\"6\",\"ballId\":\"16\"}],\"objects\":[{\"scaleY\":0.9999847413273545,\"rotation\":90.00175476074219,\"type\":\"Triangle\",\"tx\":222.5,\"ty\":184.45,\"scaleX\":0.9999847413273545},{\"scaleY\":0.9999847413273545,\"rotation\":-89.99824523925781,\"type\":\"Triangle\",\"tx\":537.45,\"ty\":316.6,\"scaleX\":0.9999847413273545}]}");
        //5.2021-4
        posInfo.Add("Position_2_5_5","{\"balls\":[{\"pos\":{\"x\":135.7,\"y\":241.75},\"graphId\":\"0\",\"ballId\":\"0\"},{\"pos\":{\"x\":380.7,\"y\":394.35},\"graphId\":\"6\",\"ballId\":\"6\"},{\"pos\":{\"x\":361.25,\"y\":166.55},\"graphId\":\"2\",\"ballId\":\"2\"},{\"pos\":{\"x\":380.7,\"y\":219.2},\"graphId\":\"1\",\"ballId\":\"1\"},{\"pos\":{\"x\":361.25,\"y\":324.15},\"graphId\":\"7\",\"ballId\":\"7\"},{\"pos\":{\"x\":380.7,\"y\":109.15},\"graphId\":\"3\",\"ballId\":\"3\"},{\"pos\":{\"x\":400.3,\"y\":166.55},\"graphId\":\"4\",\"ballId\":\"4\"},{\"pos\":{\"x\":400.3,\"y\":324.15},\"graphId\":\"8\",\"ballId\":\"8\"},{\"pos\":{\"x\":380.7,\"y\":262.75},\"graphId\":\"5\",\"ballId\":\"5\"}],\"objects\":[{\"scaleY\":1,\"rotation\":0,\"type\":\"Cue\",\"tx\":204.15,\"ty\":235.55,\"scaleX\":1}]}");
        //*************Screen11*************************
        //1.initialPosition_example_0
        posInfo.Add("Position_4_1_1","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":285.75,\"y\":261.55}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":285.75,\"y\":239.55}}]}");
        //2.initialPosition_example_1
        posInfo.Add("Position_4_1_2","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":464.7,\"y\":157.55}},{\"graphId\":\"13\",\"ballId\":\"13\",\"pos\":{\"x\":656.8,\"y\":393.6}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":464.7,\"y\":371.6}},{\"graphId\":\"14\",\"ballId\":\"14\",\"pos\":{\"x\":100.85,\"y\":393.6}},{\"graphId\":\"10\",\"ballId\":\"10\",\"pos\":{\"x\":379.45,\"y\":116.55}}]}");
        //3.Example2_1_1
        posInfo.Add("Position_4_1_3","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":455.8,\"y\":393.6}},{\"graphId\":\"13\",\"ballId\":\"13\",\"pos\":{\"x\":478.8,\"y\":393.6}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":677.7,\"y\":110.9}},{\"graphId\":\"14\",\"ballId\":\"14\",\"pos\":{\"x\":432.8,\"y\":393.6}}]}");
        //4.Example2_1_2
        posInfo.Add("Position_4_1_4","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":385.95,\"y\":261.65}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":502.25,\"y\":108.35}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":679.65,\"y\":272.4}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":567.65,\"y\":213}},{\"graphId\":\"14\",\"ballId\":\"14\",\"pos\":{\"x\":525.25,\"y\":108.35}},{\"graphId\":\"15\",\"ballId\":\"15\",\"pos\":{\"x\":679.65,\"y\":248.55}}]}");
        //5.Example2_2_1
        posInfo.Add("Position_4_1_5","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":411.65,\"y\":330.15}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":411.65,\"y\":228.25}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":411.65,\"y\":279.2}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":411.65,\"y\":177.3}}]}");
        //6.Example2_2_2
        posInfo.Add("Position_4_1_6","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":302.4,\"y\":246.4}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":379.4,\"y\":396.2}}],\"objects\":[{\"scaleY\":0.9999604152131334,\"rotation\":150.0007781982422,\"type\":\"Cue\",\"tx\":537.65,\"ty\":162.35,\"scaleX\":0.9999604152131334}]}");
        //*************Screen12*************************
        //1.initialPosition_example3 (Left Top & Right Top)
        posInfo.Add("Position_4_3_1","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":381.55,\"y\":260.9}},{\"graphId\":\"1\",\"ballId\":\"1\",\"pos\":{\"x\":117.7,\"y\":389.7}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":83.6,\"y\":146.45}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":83.6,\"y\":110.35}},{\"graphId\":\"1\",\"ballId\":\"11\",\"pos\":{\"x\":117.7,\"y\":110.35}},{\"graphId\":\"6\",\"ballId\":\"16\",\"pos\":{\"x\":83.6,\"y\":353.6}},{\"graphId\":\"4\",\"ballId\":\"14\",\"pos\":{\"x\":83.6,\"y\":389.7}}]}");
        //2.initialPosition_example3 (topWall & Right Side)
        posInfo.Add("Position_4_3_2","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":380.55,\"y\":260.9}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":619.6,\"y\":166.05}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":678.55,\"y\":149.2}},{\"graphId\":\"1\",\"ballId\":\"1\",\"pos\":{\"x\":678.55,\"y\":181.05}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":603.55,\"y\":107.5}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":641.6,\"y\":144.05}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":638.2,\"y\":107.5}}]}");
        //3.initialPosition_example3 (Left Middle & Right Middle)
        posInfo.Add("Position_4_3_3","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":380.65,\"y\":260.05}},{\"graphId\":\"1\",\"ballId\":\"1\",\"pos\":{\"x\":380.65,\"y\":190}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":361.15,\"y\":178.5}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":400.4,\"y\":178.5}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":380.65,\"y\":167}},{\"graphId\":\"1\",\"ballId\":\"11\",\"pos\":{\"x\":380.65,\"y\":346.05}},{\"graphId\":\"5\",\"ballId\":\"15\",\"pos\":{\"x\":361.15,\"y\":334.55}},{\"graphId\":\"3\",\"ballId\":\"13\",\"pos\":{\"x\":400.4,\"y\":334.55}},{\"graphId\":\"2\",\"ballId\":\"12\",\"pos\":{\"x\":380.65,\"y\":323.05}}]}");
        //4.initialPosition_example4 (topWall & bottomWall)
        posInfo.Add("Position_4_3_4","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":380.55,\"y\":260.9}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":656.05,\"y\":130.4}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":679.05,\"y\":107.4}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":656.05,\"y\":107.4}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":679.05,\"y\":130.4}},{\"graphId\":\"3\",\"ballId\":\"13\",\"pos\":{\"x\":82,\"y\":392.8}},{\"graphId\":\"2\",\"ballId\":\"12\",\"pos\":{\"x\":105,\"y\":369.8}},{\"graphId\":\"6\",\"ballId\":\"16\",\"pos\":{\"x\":82,\"y\":369.8}},{\"graphId\":\"5\",\"ballId\":\"15\",\"pos\":{\"x\":105,\"y\":392.8}}]}");
        //5.initialPosition_example5 (Left All & Right All & Centre bottom)
        posInfo.Add("Position_4_3_5","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":380.55,\"y\":260.9}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":410.6,\"y\":225.05}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":410.6,\"y\":296.05}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":380.55,\"y\":394.1}},{\"graphId\":\"6\",\"ballId\":\"16\",\"pos\":{\"x\":379.55,\"y\":106.5}},{\"graphId\":\"4\",\"ballId\":\"14\",\"pos\":{\"x\":349.55,\"y\":296.05}},{\"graphId\":\"3\",\"ballId\":\"13\",\"pos\":{\"x\":349.55,\"y\":225.05}},{\"graphId\":\"1\",\"ballId\":\"1\",\"pos\":{\"x\":272.5,\"y\":260.9}},{\"graphId\":\"1\",\"ballId\":\"11\",\"pos\":{\"x\":472.45,\"y\":260.9}}]}");
        //6.initialPosition_example6 (topWall & bottomWall & Centre)
        posInfo.Add("Position_4_3_6","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":384.25,\"y\":246.35}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":572.75,\"y\":178.2}},{\"graphId\":\"1\",\"ballId\":\"1\",\"pos\":{\"x\":545,\"y\":195.3}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":517.25,\"y\":212.4}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":239.4,\"y\":288.35}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":211.65,\"y\":305.45}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":183.9,\"y\":322.55}},{\"graphId\":\"6\",\"ballId\":\"16\",\"pos\":{\"x\":239.4,\"y\":209.65}},{\"graphId\":\"3\",\"ballId\":\"13\",\"pos\":{\"x\":212.2,\"y\":193.05}},{\"graphId\":\"4\",\"ballId\":\"14\",\"pos\":{\"x\":185,\"y\":176.5}},{\"graphId\":\"2\",\"ballId\":\"12\",\"pos\":{\"x\":573.2,\"y\":324.35}},{\"graphId\":\"1\",\"ballId\":\"11\",\"pos\":{\"x\":545.2,\"y\":307.1}},{\"graphId\":\"5\",\"ballId\":\"15\",\"pos\":{\"x\":517.25,\"y\":289.85}}],\"objects\":[{\"scaleY\":0.9999847413273545,\"rotation\":-89.99824523925781,\"type\":\"Triangle\",\"tx\":487.25,\"ty\":317.35,\"scaleX\":0.9999847413273545},{\"scaleY\":0.9999847413273545,\"rotation\":90.00175476074219,\"type\":\"Triangle\",\"tx\":270.85,\"ty\":183.25,\"scaleX\":0.9999847413273545},{\"scaleY\":1,\"rotation\":0,\"type\":\"Cue\",\"tx\":195.45,\"ty\":411.2,\"scaleX\":1},{\"scaleY\":0.9999847412109375,\"rotation\":180,\"type\":\"Cue\",\"tx\":560.35,\"ty\":89.9,\"scaleX\":0.9999847412109375}]}");
        //7.initialPosition_4_Edge12-UShape
        posInfo.Add("Position_4_3_7","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":180.7,\"y\":254.3}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":643.7,\"y\":375.15}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":673.7,\"y\":386.15}},{\"graphId\":\"7\",\"ballId\":\"7\",\"pos\":{\"x\":613.7,\"y\":136.2}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":643.7,\"y\":125.2}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":613.7,\"y\":364.15}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":673.7,\"y\":114.2}},{\"graphId\":\"6\",\"ballId\":\"16\",\"pos\":{\"x\":117.45,\"y\":125.2}},{\"graphId\":\"2\",\"ballId\":\"12\",\"pos\":{\"x\":147.45,\"y\":136.2}},{\"graphId\":\"4\",\"ballId\":\"14\",\"pos\":{\"x\":87.45,\"y\":114.2}},{\"graphId\":\"7\",\"ballId\":\"17\",\"pos\":{\"x\":87.45,\"y\":386.15}},{\"graphId\":\"3\",\"ballId\":\"13\",\"pos\":{\"x\":117.45,\"y\":375.15}},{\"graphId\":\"5\",\"ballId\":\"15\",\"pos\":{\"x\":147.45,\"y\":364.15}}]}");
        //*************Screen13*************************
        //1.initialPosition_5_Edges11-UShape
        posInfo.Add("Position_4_2_1","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":385.7,\"y\":247.95}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":516.55,\"y\":236}},{\"graphId\":\"13\",\"ballId\":\"13\",\"pos\":{\"x\":516.55,\"y\":258.65}},{\"graphId\":\"14\",\"ballId\":\"14\",\"pos\":{\"x\":536.4,\"y\":224.7}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":556,\"y\":235.85}},{\"graphId\":\"7\",\"ballId\":\"7\",\"pos\":{\"x\":536.4,\"y\":269.95}},{\"graphId\":\"16\",\"ballId\":\"16\",\"pos\":{\"x\":556,\"y\":258.65}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":218,\"y\":236}},{\"graphId\":\"15\",\"ballId\":\"15\",\"pos\":{\"x\":218,\"y\":258.65}},{\"graphId\":\"9\",\"ballId\":\"9\",\"pos\":{\"x\":237.85,\"y\":224.7}},{\"graphId\":\"1\",\"ballId\":\"1\",\"pos\":{\"x\":257.45,\"y\":235.85}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":237.85,\"y\":269.95}},{\"graphId\":\"10\",\"ballId\":\"10\",\"pos\":{\"x\":257.45,\"y\":258.65}}]}");
        //2.initialPosition_5_Edges7-UShape
        posInfo.Add("Position_4_2_2","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":208.1,\"y\":246.55}},{\"graphId\":\"11\",\"ballId\":\"11\",\"pos\":{\"x\":544,\"y\":236}},{\"graphId\":\"1\",\"ballId\":\"1\",\"pos\":{\"x\":524.15,\"y\":247.35}},{\"graphId\":\"12\",\"ballId\":\"12\",\"pos\":{\"x\":544,\"y\":258.65}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":563.85,\"y\":224.7}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":603.6,\"y\":202.1}},{\"graphId\":\"15\",\"ballId\":\"15\",\"pos\":{\"x\":583.7,\"y\":281.25}},{\"graphId\":\"7\",\"ballId\":\"7\",\"pos\":{\"x\":563.85,\"y\":269.95}},{\"graphId\":\"16\",\"ballId\":\"16\",\"pos\":{\"x\":583.7,\"y\":213.4}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":603.6,\"y\":292.6}}],\"objects\":[{\"scaleY\":0.9999847413273545,\"rotation\":-89.99824523925781,\"type\":\"Triangle\",\"tx\":574.85,\"ty\":313.55,\"scaleX\":0.9999847413273545}]}");
        //3.initialPosition_5_Edges10-UShape
        posInfo.Add("Position_4_2_3","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":384.55,\"y\":246.35}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":439.95,\"y\":246.45}},{\"graphId\":\"13\",\"ballId\":\"13\",\"pos\":{\"x\":421.15,\"y\":234.3}},{\"graphId\":\"14\",\"ballId\":\"14\",\"pos\":{\"x\":384.55,\"y\":208.8}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":403.1,\"y\":221.25}},{\"graphId\":\"7\",\"ballId\":\"7\",\"pos\":{\"x\":403.1,\"y\":271.9}},{\"graphId\":\"16\",\"ballId\":\"16\",\"pos\":{\"x\":421.8,\"y\":259.55}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":366.35,\"y\":221.4}},{\"graphId\":\"15\",\"ballId\":\"15\",\"pos\":{\"x\":347.35,\"y\":259.75}},{\"graphId\":\"9\",\"ballId\":\"9\",\"pos\":{\"x\":348.4,\"y\":234.3}},{\"graphId\":\"1\",\"ballId\":\"1\",\"pos\":{\"x\":329.5,\"y\":246.35}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":365.95,\"y\":271.75}},{\"graphId\":\"10\",\"ballId\":\"10\",\"pos\":{\"x\":384.55,\"y\":284.05}}]}");
        //*************Screen14*************************
        //1.initialPosition_7_Edges12-UShape
        posInfo.Add("Position_4_5_1","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":235.7,\"y\":248.55}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":92,\"y\":119.35}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":92,\"y\":384.35}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":668.95,\"y\":384.35}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":668.95,\"y\":119.35}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":379.45,\"y\":224.55}},{\"graphId\":\"3\",\"ballId\":\"13\",\"pos\":{\"x\":379.45,\"y\":248.55}},{\"graphId\":\"3\",\"ballId\":\"23\",\"pos\":{\"x\":379.45,\"y\":272.55}}],\"objects\":[{\"scaleY\":1,\"rotation\":0,\"type\":\"Triangle\",\"tx\":314,\"ty\":287.05,\"scaleX\":1},{\"scaleY\":1,\"rotation\":180,\"type\":\"Triangle\",\"tx\":446,\"ty\":211.55,\"scaleX\":1}]}");
        //2.initialPosition_7_Edges7-UShape
        posInfo.Add("Position_4_5_2","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":653.7,\"y\":254.3}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":84.75,\"y\":110.25}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":84.75,\"y\":388.15}},{\"graphId\":\"7\",\"ballId\":\"7\",\"pos\":{\"x\":525.7,\"y\":192.2}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":525.7,\"y\":313.1}}],\"objects\":[{\"scaleY\":0.9999890309389714,\"rotation\":-18.1990966796875,\"type\":\"Cue\",\"tx\":358.95,\"ty\":231.8,\"scaleX\":0.9999890309389714},{\"scaleY\":0.999999325838644,\"rotation\":17.203369140625,\"type\":\"Cue\",\"tx\":357.35,\"ty\":274.8,\"scaleX\":0.999999325838644}]}");
        //3.initialPosition_7_Edges10-UShape
        posInfo.Add("Position_4_5_3","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":130.7,\"y\":251.65}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":535.65,\"y\":302.6}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":381.65,\"y\":193.9}},{\"graphId\":\"1\",\"ballId\":\"1\",\"pos\":{\"x\":535.65,\"y\":182.65}},{\"graphId\":\"3\",\"ballId\":\"13\",\"pos\":{\"x\":222.5,\"y\":182.65}},{\"graphId\":\"2\",\"ballId\":\"12\",\"pos\":{\"x\":381.65,\"y\":302.6}},{\"graphId\":\"1\",\"ballId\":\"11\",\"pos\":{\"x\":222.5,\"y\":302.6}}],\"objects\":[{\"scaleY\":0.9999847413273545,\"rotation\":-89.99824523925781,\"type\":\"Triangle\",\"tx\":238.5,\"ty\":314.3,\"scaleX\":0.9999847413273545},{\"scaleY\":0.9999847413273545,\"rotation\":90.00175476074219,\"type\":\"Triangle\",\"tx\":521.45,\"ty\":184.55,\"scaleX\":0.9999847413273545}]}");
        //*************Screen15*************************
        //1.initialPositions_Complex0
        posInfo.Add("Position_4_5_4","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":105.5,\"y\":255.6}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":382.6,\"y\":109.6}},{\"graphId\":\"1\",\"ballId\":\"1\",\"pos\":{\"x\":675.35,\"y\":388.3}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":458,\"y\":178.1}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":83.5,\"y\":109.6}},{\"graphId\":\"7\",\"ballId\":\"7\",\"pos\":{\"x\":533.45,\"y\":246.6}},{\"graphId\":\"5\",\"ballId\":\"15\",\"pos\":{\"x\":228.1,\"y\":251}},{\"graphId\":\"6\",\"ballId\":\"16\",\"pos\":{\"x\":303.5,\"y\":319.5}},{\"graphId\":\"7\",\"ballId\":\"17\",\"pos\":{\"x\":378.95,\"y\":388}}],\"objects\":[{\"scaleY\":1,\"rotation\":0,\"type\":\"Cue\",\"tx\":335.55,\"ty\":227.2,\"scaleX\":1},{\"scaleY\":0.999969482421875,\"rotation\":180,\"type\":\"Cue\",\"tx\":423.3,\"ty\":272.6,\"scaleX\":0.999969482421875}]}");
        //2.initialPositions_Complex1
        posInfo.Add("Position_4_5_5","{\"balls\":[{\"graphId\":\"0\",\"ballId\":\"0\",\"pos\":{\"x\":378.7,\"y\":243.05}},{\"graphId\":\"2\",\"ballId\":\"2\",\"pos\":{\"x\":674.5,\"y\":113.95}},{\"graphId\":\"1\",\"ballId\":\"1\",\"pos\":{\"x\":552.75,\"y\":190.85}},{\"graphId\":\"5\",\"ballId\":\"5\",\"pos\":{\"x\":378.7,\"y\":113.95}},{\"graphId\":\"6\",\"ballId\":\"6\",\"pos\":{\"x\":674.5,\"y\":243.05}},{\"graphId\":\"3\",\"ballId\":\"3\",\"pos\":{\"x\":195.45,\"y\":303.8}},{\"graphId\":\"4\",\"ballId\":\"4\",\"pos\":{\"x\":88.75,\"y\":385.9}},{\"graphId\":\"6\",\"ballId\":\"16\",\"pos\":{\"x\":88.75,\"y\":243.05}},{\"graphId\":\"3\",\"ballId\":\"13\",\"pos\":{\"x\":195.45,\"y\":190.45}},{\"graphId\":\"4\",\"ballId\":\"14\",\"pos\":{\"x\":88.75,\"y\":113.95}},{\"graphId\":\"2\",\"ballId\":\"12\",\"pos\":{\"x\":674.5,\"y\":385.9}},{\"graphId\":\"1\",\"ballId\":\"11\",\"pos\":{\"x\":552.75,\"y\":304.2}},{\"graphId\":\"5\",\"ballId\":\"15\",\"pos\":{\"x\":378.7,\"y\":385.9}}],\"objects\":[{\"scaleY\":0.9999847413273545,\"rotation\":-89.99824523925781,\"type\":\"Triangle\",\"tx\":538,\"ty\":312.9,\"scaleX\":0.9999847413273545},{\"scaleY\":0.9999847413273545,\"rotation\":90.00175476074219,\"type\":\"Triangle\",\"tx\":222.45,\"ty\":179.95,\"scaleX\":0.9999847413273545}]}");
        // Returns the dictionary just filled. The static field initializer assigns this return
        // value back to posInfo, which already points to the same instance, so only one dictionary
        // ever exists.
        return posInfo;
    }
    /// <summary>
    /// Appends one layout's balls to _posInfo and processes its objects against _ci. Neither list
    /// is cleared first, so calling twice with the same key duplicates every ball. Calling with two
    /// keys merges both layouts. _posId must match a key exactly (case-sensitive); an unknown key
    /// throws KeyNotFoundException and a null key throws ArgumentNullException, both before either
    /// list is touched. The JSON is parsed afresh on every call, so each call creates new
    /// FirstBallInfo objects and matrices rather than sharing them between calls.
    /// </summary>
    public static void setQuestPosition(List<FirstBallInfo> _posInfo, List<Dictionary<string, object>> _ci, string _posId)
    {
        // The indexer, unlike TryGetValue, throws on a missing key. The exception leaves the
        // caller's lists unchanged, because nothing has been appended yet. posStr is the stored
        // JSON text, for example the Position_0_0_1 value, which holds two balls and no objects.
        string posStr = posInfo[_posId];
        // Parses the stored text into a tree that is walked below by field name. Parsing happens
        // per call; nothing is cached between calls.
        JSONObject posObj = new JSONObject(posStr);
        // Every value in the table has a top-level balls array, and it is read before objects.
        // This order means balls are always appended to _posInfo before any object reaches _ci or
        // the command dispatch.
        JSONObject posBallsObj = posObj.GetField("balls");
        // Walks the balls in the order they appear in the JSON text, so FirstBallInfo entries are
        // appended in that same order. For Position_1_1_5 the first entry appended is ball 0 and
        // the last is ballId 16.
        foreach(var b in posBallsObj.list)
        {
            // graphId and ballId are stored as JSON strings, not numbers, which is why .str is
            // read here and converted to int below. The two can differ. In Position_1_1_5 the
            // entry with ballId 13 has graphId 3, the same graphId as ballId 3, so several balls
            // in one layout may share a graphId while keeping distinct ballIds.
            string graphId = b.GetField("graphId").str;
            // Read by name, so entries that list ballId before graphId (as in Position_0_0_1) and
            // entries that list it after (as in Position_1_1_1) are handled the same way.
            string ballId = b.GetField("ballId").str;
            // The nested pos object holds x and y. Some entries store y before x (Screen8 and
            // Screen9 layouts), which does not matter because both are fetched by name below.
            JSONObject posXYObj = b.GetField("pos");
            // Converts the parsed numeric value to float. For Position_1_1_5's ballId 13, x
            // becomes 638.05f. Because the stored decimals such as .05 are not exact in binary
            // floating point, the float is the nearest representable value, not an exact decimal.
            float x = System.Convert.ToSingle(posXYObj.GetField("x").n);
            // Same conversion for y. For that same ball y is 351.5, which is exactly
            // representable, so it arrives unchanged as 351.5f.
            float y = System.Convert.ToSingle(posXYObj.GetField("y").n);
            // Convert.ToInt32 parses the id strings in the current culture. "13" becomes 13, a
            // non-numeric string throws FormatException, and a value beyond int range throws
            // OverflowException. Such a throw happens mid-loop, so _posInfo keeps the balls
            // already added. Tracing ballId 13 of Position_1_1_5 gives new FirstBallInfo(3, 13,
            // new MyVector2D(638.05f, 351.5f)), graphId first and ballId second.
            _posInfo.Add(new FirstBallInfo(System.Convert.ToInt32(graphId), System.Convert.ToInt32(ballId), new MyVector2D(x, y)));
        }
        // objects is optional. Layouts such as Position_0_0_1 and Position_2_1_2 have none, so for
        // them the method ends after the balls, leaving _ci untouched and dispatching no command.
        if(posObj.HasField("objects")){
            // Entries appear in JSON order, so collision data and commands for objects are
            // produced in the order the layout lists them. Position_4_3_6, for example, yields two
            // triangles followed by two cues.
            JSONObject objectsObj = posObj.GetField("objects");
            // Each entry carries type, tx, ty, rotation, scaleX and scaleY. Only type, tx, ty and
            // rotation are read below; the command receives a literal 1 in its last argument.
            foreach(var o in objectsObj.list)
            {
                // The type string decides which helper and which CmdQOnTableObjectAdd.TYPE value
                // are used. The comparison below is the C# string ==, which is ordinal and
                // case-sensitive. Any value other than exactly "Triangle" or "Cue" matches neither
                // branch and is skipped without error. The shown table uses only those two values.
                string objType = o.GetField("type").str;
                // This branch and the Cue branch below repeat the same steps and differ only in
                // the helper called and the TYPE value. A change to how position or angle is
                // derived has to be made in both branches to keep triangles and cues consistent.
                if (objType == "Triangle")
                {
                    // Reads the placement point. The explicit cast gives the same float that
                    // Convert.ToSingle gives in the ball loop. tx and ty are used unchanged both
                    // as the matrix translation and as the command's position. For the first
                    // triangle of Position_1_1_1 they are 689.45 and 246.15.
                    float tx = (float)o.GetField("tx").n;
                    // ty is the second translation component. It is taken straight from the entry
                    // with no offset, so it shares whatever coordinate space the ball positions
                    // above use.
                    float ty = (float)o.GetField("ty").n;
                    // Negates the stored angle before it is used for anything. Both the matrix and
                    // the command therefore see the opposite sign of what the JSON holds.
                    // Position_1_2_2's first triangle stores 90.00175…, so rotation becomes
                    // -90.00175…. A stored 180 becomes -180.
                    float rotation = -(float)o.GetField("rotation").n;
                    // Converts degrees to radians, because Mathf.Cos and Mathf.Sin take radians. A
                    // rotation of -90.00175… gives about -1.5708 rad. A rotation of -180 gives -π,
                    // about -3.1416.
                    float radians = rotation * Mathf.PI / 180;
                    // The four leading arguments are cos, sin, -sin, cos of one angle, which is
                    // the layout of a pure 2D rotation with no scale, followed by the translation
                    // tx, ty. For radians ≈ -1.5708 and the point (222.5, 184.45) this is about
                    // Matrix2D(0, -1, 1, 0, 222.5, 184.45). For -π it is about (-1, 0, 0, -1, tx,
                    // ty), with tiny rounding residues in the zero slots.
                    Matrix2D objM = new Matrix2D(Mathf.Cos(radians), Mathf.Sin(radians), -Mathf.Sin(radians), Mathf.Cos(radians), tx, ty);
                    // Gives the caller's collision list and the placement matrix to
                    // CollisionInfoObjects.addTriangle. _ci is passed through unchanged from the
                    // method's caller, so whatever that helper records accumulates in the caller's
                    // list across objects and across calls.
                    CollisionInfoObjects.addTriangle(_ci, objM);
                    // The command is built from the same tx, ty and rotation as the matrix, so
                    // collision data and the command describe one placement. It receives the angle
                    // in degrees (the negated value, such as -90.00175), while the matrix was
                    // built from radians. Changing either unit without the other would
                    // desynchronize them.
                    FW.dispatchCmd(CmdQOnTableObjectAdd.init(CmdQOnTableObjectAdd.TYPE.TRIANGLE, tx, ty, rotation, 1));
                }
                else if (objType == "Cue")
                {
                    // Same point extraction as the triangle branch. For the single cue in
                    // Position_1_1_5 tx is 238.7. The cast and the use of tx as both matrix
                    // translation and command position are identical.
                    float tx = (float)o.GetField("tx").n;
                    // For that same cue ty is 324.45. No adjustment is applied, matching the
                    // triangle branch.
                    float ty = (float)o.GetField("ty").n;
                    // The stored angle for that cue is -25.5327, so after negation rotation is
                    // 25.5327 degrees. The sign flip is the same one applied to triangles, so both
                    // object kinds follow one angle convention.
                    float rotation = -(float)o.GetField("rotation").n;
                    // 25.5327 × π / 180 gives about 0.4456 radians.
                    float radians = rotation * Mathf.PI / 180;
                    // With radians ≈ 0.4456, cos ≈ 0.9023 and sin ≈ 0.4310. That gives about
                    // Matrix2D(0.9023, 0.4310, -0.4310, 0.9023, 238.7, 324.45) for the
                    // Position_1_1_5 cue.
                    Matrix2D objM = new Matrix2D(Mathf.Cos(radians), Mathf.Sin(radians), -Mathf.Sin(radians), Mathf.Cos(radians), tx, ty);
                    // Same hand-off as for triangles, but to CollisionInfoObjects.addCue, so the
                    // caller's _ci list receives cue data for this placement instead of triangle
                    // data.
                    CollisionInfoObjects.addCue(_ci, objM);
                    // Dispatched with TYPE.CUE and the same tx, ty and degree angle used above, so
                    // for the Position_1_1_5 cue the command carries 238.7, 324.45, 25.5327 and
                    // the literal 1.
                    FW.dispatchCmd(CmdQOnTableObjectAdd.init(CmdQOnTableObjectAdd.TYPE.CUE, tx, ty, rotation, 1));
                }
            }
        }
    }
}
}
