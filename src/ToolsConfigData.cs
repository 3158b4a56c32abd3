/*
 * Holds one ToolConfig per tool type in a single shared instance. Init must run before any lookup,
 * because GetToolConfig and GetToolGameMax index the dictionary and throw KeyNotFoundException for
 * a type with no config.
 */
using System.Collections.Generic;
using zoo;

/// <summary>
/// 道具配置数据
/// </summary>
public class ToolsConfigData
{
	private readonly Dictionary<ChessToolType, ToolConfig> mToolConfigs = new Dictionary<ChessToolType, ToolConfig>();

	private ToolsConfigData()
	{
	}

	private static readonly ToolsConfigData instance = new ToolsConfigData();

	public static ToolsConfigData GetInstance()
	{
		return instance;
	}

	public void Init()
	{
		mToolConfigs.Clear();
		LocalConfigs.LoadConfig<ToolConfig>("ToolConfig", delegate(object value)
		{
			ToolConfig toolCfg = (ToolConfig) value;
			ChessToolType chessToolType = GetChessToolType(toolCfg.iId);
			// An id that casts to NONE is dropped. For duplicate ids, the first config loaded is
			// kept.
			if (chessToolType != ChessToolType.NONE && !mToolConfigs.ContainsKey(chessToolType))
			{
				mToolConfigs.Add(chessToolType, toolCfg);
			}
		});
	}

	public int GetToolGameMax(ChessToolType chessToolType)
	{
		return mToolConfigs[chessToolType].iOneGameMax;
	}

	public ToolConfig GetToolConfig(ChessToolType chessToolType)
	{
		return mToolConfigs[chessToolType];
	}

	public ChessToolType GetChessToolType(int id)
	{
		// There is no range check, so any integer becomes an enum value, even one with no named
		// member.
		return (ChessToolType) id;
	}
}
