/// <summary>
/// The game's sound effects; each name is also the clip's name under Sounds/.
/// </summary>
public enum VoiceType
{
    NONE,
    A_combo1, A_combo2, A_combo3, A_combo4, A_combo5, A_combo6,
    A_ground, A_select,
    G_icebroken, G_boxbroken, G_lockbroken, G_shockwave, G_bomb, G_ghostsing, G_ballooncreate,
    UI_win, UI_fail, UI_stagewin, UI_stagefail, UI_normalpopup, UI_cancel, UI_comfirm, UI_touch,
    V_combo30, V_combo40, V_combo50, V_combo60, V_combo70, V_combo80, V_combo110
}
