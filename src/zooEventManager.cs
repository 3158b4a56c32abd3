/*
 * Holds one public delegate field per event and has no logic of its own. The fields are not
 * declared as events, so anyone holding the instance can invoke a field or replace every
 * subscriber with a plain assignment. A field with no subscribers is null, so whoever raises it
 * must check for null first. Sound requests are grouped in the nested SoundEvents instance, which
 * is created together with the manager.
 */
using System;

/// <summary>
/// The game's events; handlers subscribe with += and -=, and raisers call Fire.
/// </summary>
public class zooEventManager
{
    public delegate void EventCallback();

    /// <summary>
    /// Of the fields shown, only AnimalCountChanged uses this type; its handler receives the
    /// arguments as an object array and must know their order and types.
    /// </summary>
    public delegate void ParamsEventCallback(params object[] args);

    /// <summary>
    /// Sound requests: the argument is a VoiceType, a combo count or a DelayType.
    /// </summary>
    public class Sounds
    {
        /// <summary>
        /// Arguments are typed as object, so a handler casts them back, and a cast to the wrong
        /// type throws inside the handler.
        /// </summary>
        public Action<object> ChessCrush;
        public Action<object> ComboCrush;
        public Action<object> DelayCrush;
        public Action<object> PlaySound;
    }

    /// <summary>
    /// readonly fixes which Sounds instance is used, but its fields can still be assigned.
    /// </summary>
    public readonly Sounds SoundEvents = new Sounds();

    public ParamsEventCallback AnimalCountChanged;
    public Action BackToMainMap;
    public Action BossDied;
    public Action<object> BuyFiveStepWhenFinish;
    public Action BuyGiftOneComplete;
    public Action<object> ChessChessmanDead;
    public Action<object> ChessmanStateChanged;
    public Action<object> ChessRealCrushing;
    public Action<object> Collect1CountChanged;
    public Action<object> CommonMaskUpdated;
    /// <summary>
    /// Three untyped arguments: the raiser and every handler must agree on their order.
    /// </summary>
    public Action<object, object, object> ConditionChanged;
    public Action CurrentPetChanged;
    public Action<object> DailyLoginComplete;
    public Action DoDropComplete;
    public Action FruiteDropComplete;
    public Action<object> FruiteFightOnce;
    public Action FruitHitComplete;
    public Action GameFailTip;
    public Action<object> GameStateChanged;
    public Action GameSuccessTip;
    public Action<object> GameToolCountUpdated;
    public Action<object> GenerateSpecialChess;
    public Action<object> IceCountChanged;
    public Action LastpangCrush;
    public Action<object> LastPangStart;
    public Action MoveCommonMaskToFont;
    public Action<object> NetTimeOutHandler;
    public Action<object> PetUpgradeComplete;
    public Action<object> PetUpgradeStarComplete;
    public Action<object> RandomKeyComplete;
    public Action<object> RandomToolComplete;
    public Action<object> ScoreUpdated;
    public Action<object, object, object> ShowHud;
    public Action<object> StageComplete;
    public Action StageFailedWaitAddSteps;
    public Action StepsUpdated;
    public Action<object> ToolUseStep1Complete;
    public Action<object> ToolUseStep2Complete;
    public Action<object> ToolUseStep3Complete;
    public Action<object> ToyCountChanged;
    public Action UseAdd5StepsTool;
    public Action UseAddGlassesTool;
    public Action UseDisappearTool;
    public Action UseExchangeTool;
    public Action<object, object> UserConsumeGoodChanged;
    public Action UseRearrangeTool;
    public Action UserKeyChanged;
    public Action WaitForStepsEnd;
    public Action<object> ZooGameStateChanged;
}
