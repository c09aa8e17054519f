namespace CardGame2 {
    public struct ToggleSet {
        public sbyte Option01;
        public sbyte Option02;
        public sbyte Option03;
        public sbyte Option04;
        public sbyte Option05;
        public sbyte Option06;
        public sbyte Option07;
        public sbyte Option08;
        public sbyte Option09;
        public sbyte Option10;
        public sbyte Option11;
        public sbyte Option12;
        public sbyte Option13;
        public sbyte Option14;
        public sbyte Option15;
        public sbyte Option16;
        public sbyte Option17;
        public sbyte Option18;
        public sbyte Option19;
        public sbyte Option20;
        // The names the online screens read the first eight options by: aOd the setup screen's
        // log level, aOE..aOG the table options sent to joining players, aOg the game messages'
        // log level, aOH the launch's log level.
        public sbyte aOd => Option01;
        public sbyte aOE => Option02;
        public sbyte aOe => Option03;
        public sbyte aOF => Option04;
        public sbyte aOf => Option05;
        public sbyte aOG => Option06;
        public sbyte aOg => Option07;
        public sbyte aOH => Option08;
        /// <summary>
        /// The parameter is ignored; it only exists so this constructor can set the preset values,
        /// since default(ToggleSet) leaves every option at 0.
        /// </summary>
        public ToggleSet(bool _) {
            // Options 01-03, 07, 08, 10, 11, 14, 17, 18 and 20 start at 1; all others start at 0.
            this.Option01 = 1;
            this.Option02 = 1;
            this.Option03 = 1;
            this.Option04 = 0;
            this.Option05 = 0;
            this.Option06 = 0;
            this.Option07 = 1;
            this.Option08 = 1;
            this.Option09 = 0;
            this.Option10 = 1;
            this.Option11 = 1;
            this.Option12 = 0;
            this.Option13 = 0;
            this.Option14 = 1;
            this.Option15 = 0;
            this.Option16 = 0;
            this.Option17 = 1;
            this.Option18 = 1;
            this.Option19 = 0;
            this.Option20 = 1;
        }
    }
}
