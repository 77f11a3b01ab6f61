public enum Scene {
	MainMenu,
	Settings,
	Gallery,
	Collections,
	PopAndSwap,
	MatchTheDoll,
	Badges
}
