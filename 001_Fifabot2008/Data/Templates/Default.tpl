; Fifabot2008 template: each section holds up to ten variants, key 1 is required.
[TEMPLATE]
-PreMatch-
1="<b>Fifabot2008<o> is watching <Host> vs <Client> (<MatchType>).";
-END-
-GameInfo-
1="<Host> plays <HomeTeam> (<HomeFormation>), <Client> plays <AwayTeam> (<AwayFormation>) at <Stadium>.";
-END-
-KickOff1Half-
1="<Time> Kick-off! <HomeTeam> - <AwayTeam>";
-END-
-InjuryTime-
1="<Time> <InjuryTime> min of injury time.";
-END-
-KickOff2Half-
1="<Time> The second half has started: <HomeTeam> <HomeGoals>:<AwayGoals> <AwayTeam>";
-END-
-AfterMatch-
1="<Time> Full time: <HomeTeam> <HomeGoals>:<AwayGoals> <AwayTeam>";
-END-
-OverTime1Half-
1="<Time> Overtime: <HomeTeam> <HomeGoals>:<AwayGoals> <AwayTeam>";
-END-
-OverTime2Half-
1="<Time> Second half of the overtime: <HomeTeam> <HomeGoals>:<AwayGoals> <AwayTeam>";
-END-
-PenaltyShootout-
1="<Time> Penalty shootout: <HomeTeam> - <AwayTeam>";
-END-
-AfterShootout-
1="Full time after the shootout: <HomeTeam> <HomeGoals> (<PenaltyGoalsHome>:<PenaltyGoalsAway>) <AwayGoals> <AwayTeam>";
-END-
-Statistics-
1="Shots <HomeShots>:<AwayShots> || on target <HomeTargetShots>:<AwayTargetShots> || corners <HomeCorner>:<AwayCorner>";
2="Fouls <HomeFouls>:<AwayFouls> || yellow <HomeYellowCards>:<AwayYellowCards> || red <HomeRedCards>:<AwayRedCards>";
-END-
-HomeShoot-
1="<Time> <HomeTeam> shoots from <Distance> m.";
-END-
-HomeTargetShoot-
1="<Time> <HomeTeam> shoots on target from <Distance> m.";
-END-
-HomeGoal-
1="<Time> <c>4GOAL<o> for <HomeTeam> by <Scorer>! <HomeGoals>:<AwayGoals>";
-END-
-HomeFouls-
1="<Time> Free kick for <HomeTeam>.";
-END-
-HomeYellowCard-
1="<Time> Yellow card for <HomeTeam>.";
-END-
-HomeRedCard-
1="<Time> Red card for <HomeTeam>.";
-END-
-HomeCorner-
1="<Time> Corner for <HomeTeam>.";
-END-
-HomeOffside-
1="<Time> <HomeTeam> is offside.";
-END-
-HomePenalty-
1="<Time> Penalty for <HomeTeam>!";
-END-
-HomeFormationChange-
1="<Time> <HomeTeam> changes to <HomeFormation>.";
-END-
-HomePlayerChange-
1="<Time> <HomeTeam>: <NewPlayer> replaces <OldPlayer>.";
-END-
-HomePenaltyGoal-
1="<Time> <Scorer> scores the penalty for <HomeTeam>: <PenaltyGoalsHome>:<PenaltyGoalsAway>";
-END-
-AwayShoot-
1="<Time> <AwayTeam> shoots from <Distance> m.";
-END-
-AwayTargetShoot-
1="<Time> <AwayTeam> shoots on target from <Distance> m.";
-END-
-AwayGoal-
1="<Time> <c>4GOAL<o> for <AwayTeam> by <Scorer>! <HomeGoals>:<AwayGoals>";
-END-
-AwayFouls-
1="<Time> Free kick for <AwayTeam>.";
-END-
-AwayYellowCard-
1="<Time> Yellow card for <AwayTeam>.";
-END-
-AwayRedCard-
1="<Time> Red card for <AwayTeam>.";
-END-
-AwayCorner-
1="<Time> Corner for <AwayTeam>.";
-END-
-AwayOffside-
1="<Time> <AwayTeam> is offside.";
-END-
-AwayPenalty-
1="<Time> Penalty for <AwayTeam>!";
-END-
-AwayFormationChange-
1="<Time> <AwayTeam> changes to <AwayFormation>.";
-END-
-AwayPlayerChange-
1="<Time> <AwayTeam>: <NewPlayer> replaces <OldPlayer>.";
-END-
-AwayPenaltyGoal-
1="<Time> <Scorer> scores the penalty for <AwayTeam>: <PenaltyGoalsHome>:<PenaltyGoalsAway>";
-END-
-TPLby-
1="Template by Fifabot2008";
[/TEMPLATE]
