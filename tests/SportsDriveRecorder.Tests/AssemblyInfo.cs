using Xunit;

// Mono の WinForms (X11) は複数スレッドで同時にフォームを動かすとモーダルループが戻らないことがある
// (Xvfb で再現)。試験クラスを並行に走らせない。
[assembly: CollectionBehavior(DisableTestParallelization = true)]
