/*
 * Keeps stage, world and event state in static fields, shared by all code without any StageData
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class StageData : MonoBehaviour
{
    public static int stageNumber;
    public static int worldNumber;
    public static bool EventTicketFlag;
    private static bool endlessEventFlag;
    private static bool oldMapEventFlag;
    public static bool NotUpdateFlag;
    public static bool OldMapFlag;

    /// <summary>
    /// readonly fixes only the array reference, not its string elements, which can still be
    /// changed.
    /// </summary>
    public static readonly string[,] line;
    public static string[] endlessEventStageData;

    public static readonly string[] data;

    public static List<TutorialStageData> tutorialStageData;
}
