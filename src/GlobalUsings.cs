// Namespaces the files reach without a using line of their own: the game-data and network-task
// namespaces by their last part (GameData.X, NetworkTasks.X), and the widget extension methods.
global using GameData = TELRELIN.GameData;
global using NetworkTasks = TELRELIN.NetworkTasks;
global using TELRELIN.ExtensionMethods;
