-- ManiobrasRIPAFREE: the bundled database (schema and seed rows).
-- Built with: sqlite3 ManiobrasRIPAFREE.db < ManiobrasRIPAFREE.sql
-- Languages: 1 = English, 2 = Español (0 in UserSettings means "take the device's language").
-- Text may hold a literal backslash-n (two characters); the game turns it into a line break.
--
-- UI label keys. Each static label text of a scene carries its key, which the game translates
-- from the Labels table. Keys used by more than one scene are listed under "Common".
--
--   Common ........... Back, Close, Yes, No, Loading
--   MainMenu ......... MenuTitle, MenuLessons, MenuQuiz, MenuScenarios, MenuSettings, MenuInfo,
--                      InfoTitle, InfoText, (Close)
--     configuration .. ConfTitle, ConfQuality, QualityLow, QualityMedium, QualityHigh,
--                      ConfLanguage, LanguageEnglish, LanguageSpanish, Save
--   Content .......... Index, Enter, IndexTitle, (Back),
--                      FullVersionTitle, FullVersionText, FullVersionGet, (Close)
--     read by scripts  Chapter, Lesson
--   Evaluation ....... QuizTopicTitle, QuizCategory1, QuizCategory2, QuizCategoryAll,
--                      QuizCheck, QuizContinue, QuizExitQuestion, (Yes), (No),
--                      QuizGradeTitle, QuizMenu, QuizRetry
--     read by scripts  CorrectAnswer, IncorrectAnswer,
--                      CalificationBad, CalificationRegular, CalificationGood
--   Rate prompt ...... RateTitle, RateText, RateStore, RateEmail, RateLater, RateThanks
--                      (Evaluation and the scenario scenes)
--   ScenarioSelection  SelectionTitle, FilterAll, FilterSail, FilterMotor,
--                      Training, Practice, (Back), (Loading)
--   Scenario scenes .. ScenarioStart, OptionsTitle, OptionsResume, OptionsExit,
--   (and FirstTimeView) ScenarioExitQuestion, (Yes), (No),
--                      ResultsPlayAgain, ResultsEnd, ResultsMoreAbout, ResultsKeepPlaying,
--                      ResultsSwitchToPractice, (Close), WarningPanelText,
--                      SummaryCollision, SummaryManeuver, SummaryArea, SummaryTime
--     read by scripts  Collided, NotCollided, BadManeuvered, WellManeuvered,
--                      LeftRecommendedBounds, NotLeftRecommendedBounds, OutOfTime, NoOutOfTime,
--                      GoodResult, RegularResult, BadResult, WarningRecommendedBounds,
--                      TimePenalization, ConfusingManeuver
--     detector messages LowSpeed, GiveWayWarning, GiveWayFail, CloseQuartersWarning
--   FirstTimeView .... Next
--     read by scripts  FirstTimeIntro, FirstTimeRadar, FirstTimeBounds, FirstTimeZoom,
--                      FirstTimeWheel, FirstTimeLever, FirstTimeNotifications, FirstTimeTimer,
--                      FirstTimeWind, FirstTimeHandPress, FirstTimeFromAbove, FirstTimePlayer,
--                      FirstTimeNPC, FirstTimeBuoys, FirstTimeVisualHelps,
--                      FirstTimeDirectionArrows, FirstTimeNPCDirection, FirstTimeEnd
--
-- Quiz categories: 1 = Meeting situations, 2 = Sail and priorities, 3 = all topics (no filter).
-- Scenario types: 1 = sail, 2 = motor.

BEGIN TRANSACTION;

-- ---------------------------------------------------------------------------------------------
-- Schema
-- ---------------------------------------------------------------------------------------------

CREATE TABLE DBVersion (
    VERSION INTEGER NOT NULL
);

CREATE TABLE Languages (
    IDLANGUAGE INTEGER PRIMARY KEY,
    NAME       TEXT NOT NULL,
    CODE       TEXT NOT NULL
);

CREATE TABLE UserSettings (
    IDUSER              INTEGER PRIMARY KEY,
    IDLANGUAGE          INTEGER NOT NULL DEFAULT 0,
    RECOMMENDEDBYCENTRE INTEGER NOT NULL DEFAULT 0,
    APPRATED            INTEGER NOT NULL DEFAULT 0,
    RUNQTY              INTEGER NOT NULL DEFAULT 0,
    IDQUALITY           INTEGER NOT NULL DEFAULT 0,
    FIRSTTIMEVIEW       INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE Labels (
    KEYNAME    TEXT    NOT NULL,
    IDLANGUAGE INTEGER NOT NULL REFERENCES Languages(IDLANGUAGE),
    TEXT       TEXT    NOT NULL,
    PRIMARY KEY (KEYNAME, IDLANGUAGE)
);

CREATE TABLE Chapters (
    NUMBER INTEGER PRIMARY KEY
);

CREATE TABLE ChapterTexts (
    NUMBER      INTEGER NOT NULL REFERENCES Chapters(NUMBER),
    IDLANGUAGE  INTEGER NOT NULL REFERENCES Languages(IDLANGUAGE),
    TITLE       TEXT    NOT NULL,
    DESCRIPTION TEXT    NOT NULL,
    PRIMARY KEY (NUMBER, IDLANGUAGE)
);

-- RESOURCE names the lesson page: Resources/Content/Chapter<CHAPTERNUMBER>/<RESOURCE>.
CREATE TABLE Lessons (
    CHAPTERNUMBER INTEGER NOT NULL REFERENCES Chapters(NUMBER),
    NUMBER        INTEGER NOT NULL,
    RESOURCE      TEXT    NOT NULL,
    PRIMARY KEY (CHAPTERNUMBER, NUMBER)
);

CREATE TABLE LessonTexts (
    CHAPTERNUMBER INTEGER NOT NULL,
    NUMBER        INTEGER NOT NULL,
    IDLANGUAGE    INTEGER NOT NULL REFERENCES Languages(IDLANGUAGE),
    NAME          TEXT    NOT NULL,
    PRIMARY KEY (CHAPTERNUMBER, NUMBER, IDLANGUAGE),
    FOREIGN KEY (CHAPTERNUMBER, NUMBER) REFERENCES Lessons(CHAPTERNUMBER, NUMBER)
);

CREATE TABLE Categories (
    IDCATEGORY INTEGER NOT NULL,
    IDLANGUAGE INTEGER NOT NULL REFERENCES Languages(IDLANGUAGE),
    NAME       TEXT    NOT NULL,
    PRIMARY KEY (IDCATEGORY, IDLANGUAGE)
);

-- IDRESOURCETYPE: 0 = Text, 1 = GraphicText (RESOURCE names Resources/EvaluationResources/<RESOURCE>).
-- IDQUESTIONTYPE: 0 = TrueFalse (TRUEANSWER: 1 when the statement is true, 0 when false),
--                 1 = Selection (answers in Answers).
-- MARKED: 1 once the question has been asked; cleared when the pool runs out.
CREATE TABLE Questions (
    IDQUESTION     INTEGER PRIMARY KEY,
    IDCATEGORY     INTEGER NOT NULL,
    IDRESOURCETYPE INTEGER NOT NULL DEFAULT 0,
    RESOURCE       TEXT,
    IDQUESTIONTYPE INTEGER NOT NULL,
    TRUEANSWER     INTEGER,
    MARKED         INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE QuestionTexts (
    IDQUESTION  INTEGER NOT NULL REFERENCES Questions(IDQUESTION),
    IDLANGUAGE  INTEGER NOT NULL REFERENCES Languages(IDLANGUAGE),
    TEXT        TEXT    NOT NULL,
    EXPLANATION TEXT    NOT NULL,
    PRIMARY KEY (IDQUESTION, IDLANGUAGE)
);

-- Answers of selection questions, shown in POSITION order.
CREATE TABLE Answers (
    IDANSWER   INTEGER PRIMARY KEY,
    IDQUESTION INTEGER NOT NULL REFERENCES Questions(IDQUESTION),
    POSITION   INTEGER NOT NULL,
    ISCORRECT  INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE AnswerTexts (
    IDANSWER   INTEGER NOT NULL REFERENCES Answers(IDANSWER),
    IDLANGUAGE INTEGER NOT NULL REFERENCES Languages(IDLANGUAGE),
    TEXT       TEXT    NOT NULL,
    PRIMARY KEY (IDANSWER, IDLANGUAGE)
);

-- The two answers of every true/false question: IDANSWER 1 = True (VALUE 1), 2 = False (VALUE 0).
CREATE TABLE TrueFalseOptions (
    IDANSWER   INTEGER NOT NULL,
    VALUE      INTEGER NOT NULL,
    IDLANGUAGE INTEGER NOT NULL REFERENCES Languages(IDLANGUAGE),
    TEXT       TEXT    NOT NULL,
    PRIMARY KEY (IDANSWER, IDLANGUAGE)
);

CREATE TABLE Boats (
    IDBOAT    INTEGER PRIMARY KEY,
    MODEL     TEXT    NOT NULL,
    BACKLEVER INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE ScenarioTypes (
    IDSCENARIOTYPE INTEGER NOT NULL,
    IDLANGUAGE     INTEGER NOT NULL REFERENCES Languages(IDLANGUAGE),
    NAME           TEXT    NOT NULL,
    PRIMARY KEY (IDSCENARIOTYPE, IDLANGUAGE)
);

-- RESOURCE is the scene name; WINDANGLE in degrees, NULL when there is no wind; TIME in seconds.
CREATE TABLE Scenarios (
    IDSCENARIO INTEGER PRIMARY KEY,
    RESOURCE   TEXT    NOT NULL,
    WINDANGLE  INTEGER,
    TIME       INTEGER NOT NULL
);

CREATE TABLE ScenarioTexts (
    IDSCENARIO      INTEGER NOT NULL REFERENCES Scenarios(IDSCENARIO),
    IDLANGUAGE      INTEGER NOT NULL REFERENCES Languages(IDLANGUAGE),
    NAME            TEXT    NOT NULL,
    DESCRIPTION     TEXT    NOT NULL,
    RULEEXPLANATION TEXT    NOT NULL,
    PRIMARY KEY (IDSCENARIO, IDLANGUAGE)
);

-- One row per playable (scenario, scenario type, boat); COMPLETED is the saved result, 0 = not completed.
CREATE TABLE Results (
    IDSCENARIO     INTEGER NOT NULL REFERENCES Scenarios(IDSCENARIO),
    IDSCENARIOTYPE INTEGER NOT NULL,
    IDBOAT         INTEGER NOT NULL REFERENCES Boats(IDBOAT),
    COMPLETED      INTEGER NOT NULL DEFAULT 0,
    PRIMARY KEY (IDSCENARIO, IDSCENARIOTYPE, IDBOAT)
);

-- ---------------------------------------------------------------------------------------------
-- Settings
-- ---------------------------------------------------------------------------------------------

INSERT INTO DBVersion (VERSION) VALUES (2);

INSERT INTO Languages (IDLANGUAGE, NAME, CODE) VALUES
    (1, 'English', 'en'),
    (2, 'Español', 'es');

INSERT INTO UserSettings (IDUSER, IDLANGUAGE, RECOMMENDEDBYCENTRE, APPRATED, RUNQTY, IDQUALITY, FIRSTTIMEVIEW)
    VALUES (1, 0, 0, 0, 0, 0, 0);

-- ---------------------------------------------------------------------------------------------
-- Labels
-- ---------------------------------------------------------------------------------------------

INSERT INTO Labels (KEYNAME, IDLANGUAGE, TEXT) VALUES
-- Common
    ('Back', 1, 'Back'),
    ('Back', 2, 'Volver'),
    ('Close', 1, 'Close'),
    ('Close', 2, 'Cerrar'),
    ('Yes', 1, 'Yes'),
    ('Yes', 2, 'Sí'),
    ('No', 1, 'No'),
    ('No', 2, 'No'),
    ('Loading', 1, 'Loading...'),
    ('Loading', 2, 'Cargando...'),
-- MainMenu
    ('MenuTitle', 1, 'Right-of-Way Rules'),
    ('MenuTitle', 2, 'Reglas de paso'),
    ('MenuLessons', 1, 'Lessons'),
    ('MenuLessons', 2, 'Lecciones'),
    ('MenuQuiz', 1, 'Quiz'),
    ('MenuQuiz', 2, 'Test'),
    ('MenuScenarios', 1, 'Simulator'),
    ('MenuScenarios', 2, 'Simulador'),
    ('MenuSettings', 1, 'Settings'),
    ('MenuSettings', 2, 'Ajustes'),
    ('MenuInfo', 1, 'About'),
    ('MenuInfo', 2, 'Acerca de'),
    ('InfoTitle', 1, 'About this app'),
    ('InfoTitle', 2, 'Acerca de esta app'),
    ('InfoText', 1, 'Learn the right-of-way rules of the International Regulations for Preventing Collisions at Sea (COLREG).\nRead the lessons, test yourself with the quiz and put the rules into practice in the simulator.\nThis app does not replace official training.'),
    ('InfoText', 2, 'Aprende las reglas de rumbo y gobierno del Reglamento Internacional para Prevenir los Abordajes (RIPA).\nLee las lecciones, ponte a prueba con el test y practica las reglas en el simulador.\nEsta app no sustituye a la formación oficial.'),
    ('ConfTitle', 1, 'Settings'),
    ('ConfTitle', 2, 'Ajustes'),
    ('ConfQuality', 1, 'Graphics quality'),
    ('ConfQuality', 2, 'Calidad gráfica'),
    ('QualityLow', 1, 'Low'),
    ('QualityLow', 2, 'Baja'),
    ('QualityMedium', 1, 'Medium'),
    ('QualityMedium', 2, 'Media'),
    ('QualityHigh', 1, 'High'),
    ('QualityHigh', 2, 'Alta'),
    ('ConfLanguage', 1, 'Language'),
    ('ConfLanguage', 2, 'Idioma'),
    ('LanguageEnglish', 1, 'English'),
    ('LanguageEnglish', 2, 'English'),
    ('LanguageSpanish', 1, 'Español'),
    ('LanguageSpanish', 2, 'Español'),
    ('Save', 1, 'Save'),
    ('Save', 2, 'Guardar'),
-- Content
    ('Index', 1, 'Index'),
    ('Index', 2, 'Índice'),
    ('Enter', 1, 'Enter'),
    ('Enter', 2, 'Entrar'),
    ('IndexTitle', 1, 'Lessons in this chapter'),
    ('IndexTitle', 2, 'Lecciones del capítulo'),
    ('FullVersionTitle', 1, 'Full version'),
    ('FullVersionTitle', 2, 'Versión completa'),
    ('FullVersionText', 1, 'This content is only available in the full version.\nGet it to unlock every chapter and scenario.'),
    ('FullVersionText', 2, 'Este contenido solo está disponible en la versión completa.\nConsíguela para desbloquear todos los capítulos y escenarios.'),
    ('FullVersionGet', 1, 'Get the full version'),
    ('FullVersionGet', 2, 'Obtener la versión completa'),
    ('Chapter', 1, 'Chapter'),
    ('Chapter', 2, 'Capítulo'),
    ('Lesson', 1, 'Lesson'),
    ('Lesson', 2, 'Lección'),
-- Evaluation
    ('QuizTopicTitle', 1, 'Choose a topic'),
    ('QuizTopicTitle', 2, 'Elige un tema'),
    ('QuizCategory1', 1, 'Meeting situations'),
    ('QuizCategory1', 2, 'Situaciones de encuentro'),
    ('QuizCategory2', 1, 'Sail and priorities'),
    ('QuizCategory2', 2, 'Vela y prioridades'),
    ('QuizCategoryAll', 1, 'All topics'),
    ('QuizCategoryAll', 2, 'Todos los temas'),
    ('QuizCheck', 1, 'Check'),
    ('QuizCheck', 2, 'Comprobar'),
    ('QuizContinue', 1, 'Continue'),
    ('QuizContinue', 2, 'Continuar'),
    ('QuizExitQuestion', 1, 'Leave the quiz?\nYour answers will be lost.'),
    ('QuizExitQuestion', 2, '¿Salir del test?\nSe perderán tus respuestas.'),
    ('QuizGradeTitle', 1, 'Your result'),
    ('QuizGradeTitle', 2, 'Tu resultado'),
    ('QuizMenu', 1, 'Menu'),
    ('QuizMenu', 2, 'Menú'),
    ('QuizRetry', 1, 'Retry'),
    ('QuizRetry', 2, 'Repetir'),
    ('CorrectAnswer', 1, 'Correct!'),
    ('CorrectAnswer', 2, '¡Correcto!'),
    ('IncorrectAnswer', 1, 'Incorrect'),
    ('IncorrectAnswer', 2, 'Incorrecto'),
    ('CalificationBad', 1, 'Keep studying: review the lessons and try again.'),
    ('CalificationBad', 2, 'Sigue estudiando: repasa las lecciones y vuelve a intentarlo.'),
    ('CalificationRegular', 1, 'Not bad. Review the rules you missed.'),
    ('CalificationRegular', 2, 'No está mal. Repasa las reglas que has fallado.'),
    ('CalificationGood', 1, 'Well done! You know the rules.'),
    ('CalificationGood', 2, '¡Muy bien! Conoces las reglas.'),
-- Rate prompt (Evaluation and scenario scenes)
    ('RateTitle', 1, 'Do you like the app?'),
    ('RateTitle', 2, '¿Te gusta la app?'),
    ('RateText', 1, 'Rate it in the store or send us your comments by email.'),
    ('RateText', 2, 'Valórala en la tienda o envíanos tus comentarios por correo.'),
    ('RateStore', 1, 'Rate it'),
    ('RateStore', 2, 'Valorar'),
    ('RateEmail', 1, 'Email'),
    ('RateEmail', 2, 'Correo'),
    ('RateLater', 1, 'Later'),
    ('RateLater', 2, 'Más tarde'),
    ('RateThanks', 1, 'Thank you!'),
    ('RateThanks', 2, '¡Gracias!'),
-- ScenarioSelection
    ('SelectionTitle', 1, 'Choose a scenario'),
    ('SelectionTitle', 2, 'Elige un escenario'),
    ('FilterAll', 1, 'All'),
    ('FilterAll', 2, 'Todos'),
    ('FilterSail', 1, 'Sail'),
    ('FilterSail', 2, 'Vela'),
    ('FilterMotor', 1, 'Motor'),
    ('FilterMotor', 2, 'Motor'),
    ('Training', 1, 'Training'),
    ('Training', 2, 'Entrenamiento'),
    ('Practice', 1, 'Practice'),
    ('Practice', 2, 'Práctica'),
-- Scenario scenes (and FirstTimeView)
    ('ScenarioStart', 1, 'Start'),
    ('ScenarioStart', 2, 'Empezar'),
    ('OptionsTitle', 1, 'Paused'),
    ('OptionsTitle', 2, 'Pausa'),
    ('OptionsResume', 1, 'Resume'),
    ('OptionsResume', 2, 'Continuar'),
    ('OptionsExit', 1, 'Exit'),
    ('OptionsExit', 2, 'Salir'),
    ('ScenarioExitQuestion', 1, 'Leave this scenario?'),
    ('ScenarioExitQuestion', 2, '¿Abandonar el escenario?'),
    ('ResultsPlayAgain', 1, 'Play again'),
    ('ResultsPlayAgain', 2, 'Jugar de nuevo'),
    ('ResultsEnd', 1, 'End'),
    ('ResultsEnd', 2, 'Terminar'),
    ('ResultsMoreAbout', 1, 'More about the rule'),
    ('ResultsMoreAbout', 2, 'Más sobre la regla'),
    ('ResultsKeepPlaying', 1, 'Keep sailing'),
    ('ResultsKeepPlaying', 2, 'Seguir navegando'),
    ('ResultsSwitchToPractice', 1, 'Switch to practice'),
    ('ResultsSwitchToPractice', 2, 'Pasar a práctica'),
    ('WarningPanelText', 1, 'You are leaving the recommended area!'),
    ('WarningPanelText', 2, '¡Estás saliendo de la zona recomendada!'),
    ('SummaryCollision', 1, 'Collision'),
    ('SummaryCollision', 2, 'Colisión'),
    ('SummaryManeuver', 1, 'Maneuver'),
    ('SummaryManeuver', 2, 'Maniobra'),
    ('SummaryArea', 1, 'Recommended area'),
    ('SummaryArea', 2, 'Zona recomendada'),
    ('SummaryTime', 1, 'Time'),
    ('SummaryTime', 2, 'Tiempo'),
    ('Collided', 1, 'You collided with the other vessel.'),
    ('Collided', 2, 'Has chocado con la otra embarcación.'),
    ('NotCollided', 1, 'No collision.'),
    ('NotCollided', 2, 'Sin colisiones.'),
    ('BadManeuvered', 1, 'Your maneuver did not follow the rules.'),
    ('BadManeuvered', 2, 'Tu maniobra no ha seguido las reglas.'),
    ('WellManeuvered', 1, 'Correct maneuver.'),
    ('WellManeuvered', 2, 'Maniobra correcta.'),
    ('LeftRecommendedBounds', 1, 'You left the recommended area.'),
    ('LeftRecommendedBounds', 2, 'Has salido de la zona recomendada.'),
    ('NotLeftRecommendedBounds', 1, 'You stayed in the recommended area.'),
    ('NotLeftRecommendedBounds', 2, 'Te has mantenido en la zona recomendada.'),
    ('OutOfTime', 1, 'Time is up.'),
    ('OutOfTime', 2, 'Se ha acabado el tiempo.'),
    ('NoOutOfTime', 1, 'You arrived in time.'),
    ('NoOutOfTime', 2, 'Has llegado a tiempo.'),
    ('GoodResult', 1, 'Well done!'),
    ('GoodResult', 2, '¡Bien hecho!'),
    ('RegularResult', 1, 'Finished, with warnings'),
    ('RegularResult', 2, 'Terminado, con avisos'),
    ('BadResult', 1, 'Scenario failed'),
    ('BadResult', 2, 'Escenario fallido'),
    ('WarningRecommendedBounds', 1, 'Careful: you are close to the edge of the recommended area.'),
    ('WarningRecommendedBounds', 2, 'Cuidado: estás cerca del límite de la zona recomendada.'),
    ('TimePenalization', 1, 'Too slow for too long: 10 seconds lost.'),
    ('TimePenalization', 2, 'Demasiado tiempo a poca velocidad: pierdes 10 segundos.'),
    ('ConfusingManeuver', 1, 'Confusing maneuver: make large, early changes the other vessel can see.'),
    ('ConfusingManeuver', 2, 'Maniobra confusa: haz cambios amplios y a tiempo que el otro barco pueda ver.'),
    ('LowSpeed', 1, 'Your speed is too low.'),
    ('LowSpeed', 2, 'Tu velocidad es demasiado baja.'),
    ('GiveWayWarning', 1, 'You must give way: alter course or slow down in good time.'),
    ('GiveWayWarning', 2, 'Debes ceder el paso: cambia el rumbo o reduce la velocidad a tiempo.'),
    ('GiveWayFail', 1, 'You did not give way to the stand-on vessel.'),
    ('GiveWayFail', 2, 'No has cedido el paso al buque que tenía preferencia.'),
    ('CloseQuartersWarning', 1, 'Too close to the other vessel: keep a safe distance.'),
    ('CloseQuartersWarning', 2, 'Demasiado cerca del otro barco: mantén una distancia segura.'),
-- FirstTimeView
    ('Next', 1, 'Next'),
    ('Next', 2, 'Siguiente'),
    ('FirstTimeIntro', 1, 'Hi! I will show you how the simulator works.'),
    ('FirstTimeIntro', 2, '¡Hola! Te voy a enseñar cómo funciona el simulador.'),
    ('FirstTimeRadar', 1, 'This is the radar. It shows your boat, the vessels around you and the goal.'),
    ('FirstTimeRadar', 2, 'Este es el radar. Muestra tu barco, las embarcaciones cercanas y la meta.'),
    ('FirstTimeBounds', 1, 'The lines on the radar mark the recommended area. Stay inside it.'),
    ('FirstTimeBounds', 2, 'Las líneas del radar marcan la zona recomendada. No salgas de ella.'),
    ('FirstTimeZoom', 1, 'Use these buttons to zoom the radar in and out.'),
    ('FirstTimeZoom', 2, 'Con estos botones acercas y alejas el radar.'),
    ('FirstTimeWheel', 1, 'Turn the wheel to steer. Double tap it to centre the rudder.'),
    ('FirstTimeWheel', 2, 'Gira el timón para gobernar. Tócalo dos veces para centrarlo.'),
    ('FirstTimeLever', 1, 'Push the lever forward to go ahead and pull it back to go astern.'),
    ('FirstTimeLever', 2, 'Empuja la palanca para avanzar y tira de ella para dar atrás.'),
    ('FirstTimeNotifications', 1, 'Warnings and advice appear here.'),
    ('FirstTimeNotifications', 2, 'Aquí aparecen los avisos y consejos.'),
    ('FirstTimeTimer', 1, 'This is the time you have left to reach the goal.'),
    ('FirstTimeTimer', 2, 'Este es el tiempo que te queda para llegar a la meta.'),
    ('FirstTimeWind', 1, 'The arrow shows where the wind is blowing from.'),
    ('FirstTimeWind', 2, 'La flecha indica de dónde sopla el viento.'),
    ('FirstTimeHandPress', 1, 'When you see the hand, tap Next to go on.'),
    ('FirstTimeHandPress', 2, 'Cuando veas la mano, pulsa Siguiente para continuar.'),
    ('FirstTimeFromAbove', 1, 'Now let us look at the scene from above.'),
    ('FirstTimeFromAbove', 2, 'Ahora veamos la escena desde arriba.'),
    ('FirstTimePlayer', 1, 'This is your yacht.'),
    ('FirstTimePlayer', 2, 'Este es tu velero.'),
    ('FirstTimeNPC', 1, 'This is another vessel. Watch its course and apply the rules.'),
    ('FirstTimeNPC', 2, 'Esta es otra embarcación. Vigila su rumbo y aplica las reglas.'),
    ('FirstTimeBuoys', 1, 'The buoys mark the goal you must reach.'),
    ('FirstTimeBuoys', 2, 'Las boyas marcan la meta a la que debes llegar.'),
    ('FirstTimeVisualHelps', 1, 'In Training mode you also get visual helps.'),
    ('FirstTimeVisualHelps', 2, 'En el modo Entrenamiento también tienes ayudas visuales.'),
    ('FirstTimeDirectionArrows', 1, 'The arrows show the way you should follow.'),
    ('FirstTimeDirectionArrows', 2, 'Las flechas indican el camino que debes seguir.'),
    ('FirstTimeNPCDirection', 1, 'This line shows the route of the other vessel. It is hidden in Practice mode.'),
    ('FirstTimeNPCDirection', 2, 'Esta línea muestra la ruta del otro barco. En el modo Práctica no se ve.'),
    ('FirstTimeEnd', 1, 'That is all! Now choose a scenario and put the rules into practice.'),
    ('FirstTimeEnd', 2, '¡Eso es todo! Ahora elige un escenario y pon en práctica las reglas.');

-- ---------------------------------------------------------------------------------------------
-- Lessons (chapter 3 is locked in the free version)
-- ---------------------------------------------------------------------------------------------

INSERT INTO Chapters (NUMBER) VALUES (1), (2), (3);

INSERT INTO ChapterTexts (NUMBER, IDLANGUAGE, TITLE, DESCRIPTION) VALUES
    (1, 1, 'Basic concepts', 'Who must keep out of the way, and how to keep a proper lookout at a safe speed.'),
    (1, 2, 'Conceptos básicos', 'Quién debe apartarse y cómo vigilar de forma eficaz a una velocidad de seguridad.'),
    (2, 1, 'Power-driven vessels meeting', 'Crossing, head-on and overtaking situations.'),
    (2, 2, 'Encuentros entre buques de motor', 'Situaciones de cruce, de vuelta encontrada y de alcance.'),
    (3, 1, 'Sail and priorities', 'Rules between sailing vessels and the order of priority between vessels.'),
    (3, 2, 'Vela y prioridades', 'Reglas entre veleros y orden de prioridad entre buques.');

INSERT INTO Lessons (CHAPTERNUMBER, NUMBER, RESOURCE) VALUES
    (1, 1, 'Definitions'),
    (1, 2, 'StandOnGiveWay'),
    (1, 3, 'LookoutSafeSpeed'),
    (2, 1, 'Crossing'),
    (2, 2, 'HeadOn'),
    (2, 3, 'Overtaking'),
    (3, 1, 'SailingVessels'),
    (3, 2, 'Priorities');

INSERT INTO LessonTexts (CHAPTERNUMBER, NUMBER, IDLANGUAGE, NAME) VALUES
    (1, 1, 1, 'Definitions'),
    (1, 1, 2, 'Definiciones'),
    (1, 2, 1, 'Stand-on and give-way vessels'),
    (1, 2, 2, 'Buque que sigue a rumbo y buque que se aparta'),
    (1, 3, 1, 'Lookout and safe speed'),
    (1, 3, 2, 'Vigilancia y velocidad de seguridad'),
    (2, 1, 1, 'Crossing'),
    (2, 1, 2, 'Cruce'),
    (2, 2, 1, 'Head-on'),
    (2, 2, 2, 'Vuelta encontrada'),
    (2, 3, 1, 'Overtaking'),
    (2, 3, 2, 'Alcance'),
    (3, 1, 1, 'Two sailing vessels'),
    (3, 1, 2, 'Dos veleros'),
    (3, 2, 1, 'Order of priority'),
    (3, 2, 2, 'Orden de prioridad');

-- ---------------------------------------------------------------------------------------------
-- Quiz
-- ---------------------------------------------------------------------------------------------

INSERT INTO Categories (IDCATEGORY, IDLANGUAGE, NAME) VALUES
    (1, 1, 'Meeting situations'),
    (1, 2, 'Situaciones de encuentro'),
    (2, 1, 'Sail and priorities'),
    (2, 2, 'Vela y prioridades');

INSERT INTO TrueFalseOptions (IDANSWER, VALUE, IDLANGUAGE, TEXT) VALUES
    (1, 1, 1, 'True'),
    (1, 1, 2, 'Verdadero'),
    (2, 0, 1, 'False'),
    (2, 0, 2, 'Falso');

INSERT INTO Questions (IDQUESTION, IDCATEGORY, IDRESOURCETYPE, RESOURCE, IDQUESTIONTYPE, TRUEANSWER, MARKED) VALUES
-- category 1: meeting situations
    (1,  1, 0, NULL,                0, 1,    0),
    (2,  1, 1, 'HeadOnSituation',   1, NULL, 0),
    (3,  1, 0, NULL,                0, 0,    0),
    (4,  1, 0, NULL,                1, NULL, 0),
    (5,  1, 1, 'CrossingSituation', 1, NULL, 0),
    (6,  1, 0, NULL,                0, 1,    0),
    (7,  1, 0, NULL,                1, NULL, 0),
-- category 2: sail and priorities
    (8,  2, 0, NULL,                0, 1,    0),
    (9,  2, 1, 'SailingSameTack',   1, NULL, 0),
    (10, 2, 0, NULL,                0, 1,    0),
    (11, 2, 0, NULL,                1, NULL, 0),
    (12, 2, 0, NULL,                0, 0,    0),
    (13, 2, 0, NULL,                1, NULL, 0),
    (14, 2, 1, 'SailingWindward',   0, 1,    0);

INSERT INTO QuestionTexts (IDQUESTION, IDLANGUAGE, TEXT, EXPLANATION) VALUES
    (1, 1, 'When two power-driven vessels are crossing, the one that has the other on her own starboard side must keep out of the way.',
           'Rule 15: the vessel that sees the other on her starboard (right) side is the give-way vessel.'),
    (1, 2, 'Cuando dos buques de propulsión mecánica se cruzan, el que tiene al otro por su costado de estribor debe apartarse.',
           'Regla 15: el buque que ve al otro por su estribor (derecha) es el que debe ceder el paso.'),
    (2, 1, 'Two power-driven vessels meet on reciprocal courses, as in the picture. What must each of them do?',
           'Rule 14: in a head-on situation each vessel alters course to starboard, so that they pass port to port.'),
    (2, 2, 'Dos buques de propulsión mecánica navegan de vuelta encontrada, como en la imagen. ¿Qué debe hacer cada uno?',
           'Regla 14: en vuelta encontrada cada buque cae a estribor, de modo que se crucen por babor.'),
    (3, 1, 'An overtaking vessel gains the right of way once she is alongside the vessel she is overtaking.',
           'Rule 13: the overtaking vessel keeps out of the way until she is finally past and clear.'),
    (3, 2, 'Un buque que alcanza a otro pasa a tener preferencia en cuanto se pone a su altura.',
           'Regla 13: el buque que alcanza debe mantenerse apartado hasta que haya adelantado y esté franco.'),
    (4, 1, 'When is a vessel overtaking another?',
           'Rule 13: a vessel coming up from more than 22.5 degrees abaft the other''s beam (at night she would see only the sternlight) is overtaking.'),
    (4, 2, '¿Cuándo se considera que un buque alcanza a otro?',
           'Regla 13: alcanza el buque que se aproxima desde más de 22,5 grados a popa del través del otro (de noche solo vería su luz de alcance).'),
    (5, 1, 'A power-driven vessel crosses from your starboard side, as in the picture. What should you do?',
           'Rules 15 and 16: you are the give-way vessel. Act early and clearly and avoid crossing ahead of her.'),
    (5, 2, 'Un buque de motor se cruza por tu estribor, como en la imagen. ¿Qué debes hacer?',
           'Reglas 15 y 16: debes ceder el paso. Maniobra pronto y con claridad y evita cortarle la proa.'),
    (6, 1, 'The stand-on vessel keeps her course and speed, but she may act on her own if the give-way vessel is clearly not taking action.',
           'Rule 17: the stand-on vessel may act once it is clear the other is not acting, and must act if a collision can no longer be avoided by the give-way vessel alone.'),
    (6, 2, 'El buque que sigue a rumbo mantiene rumbo y velocidad, pero puede maniobrar si el que debe apartarse claramente no lo hace.',
           'Regla 17: puede maniobrar en cuanto sea evidente que el otro no actúa, y debe hacerlo si el abordaje ya no puede evitarse solo con la maniobra del otro.'),
    (7, 1, 'How should the give-way vessel act?',
           'Rules 8 and 16: action must be early, substantial and large enough to be readily apparent to the other vessel.'),
    (7, 2, '¿Cómo debe maniobrar el buque que cede el paso?',
           'Reglas 8 y 16: la maniobra debe ser anticipada, franca y lo bastante amplia para que el otro buque la perciba con facilidad.'),
    (8, 1, 'When two sailing vessels have the wind on different sides, the one with the wind on the port side keeps out of the way.',
           'Rule 12: with the wind on different sides, the vessel with the wind on her port side gives way.'),
    (8, 2, 'Cuando dos veleros reciben el viento por bandas distintas, el que lo recibe por babor debe apartarse.',
           'Regla 12: con el viento por bandas distintas, cede el paso el velero que lo recibe por babor.'),
    (9, 1, 'Two sailing vessels have the wind on the same side, as in the picture. Which one keeps out of the way?',
           'Rule 12: when both have the wind on the same side, the windward vessel keeps out of the way of the leeward one.'),
    (9, 2, 'Dos veleros reciben el viento por la misma banda, como en la imagen. ¿Cuál debe apartarse?',
           'Regla 12: con el viento por la misma banda, el que está a barlovento se aparta del que está a sotavento.'),
    (10, 1, 'A power-driven vessel underway must normally keep out of the way of a sailing vessel.',
            'Rule 18: a power-driven vessel keeps clear of a sailing vessel, except when the sailing vessel is overtaking or in a narrow channel where the larger vessel cannot leave it.'),
    (10, 2, 'Un buque de propulsión mecánica en navegación debe, por lo general, apartarse de un velero.',
            'Regla 18: el buque de motor se aparta del velero, salvo que el velero le alcance o en canales angostos donde el buque grande no pueda salir de la vía.'),
    (11, 1, 'A sailing vessel is overtaking a power-driven vessel. Who keeps out of the way?',
            'Rule 13 applies to every kind of vessel: the overtaking vessel always keeps clear.'),
    (11, 2, 'Un velero alcanza a un buque de motor. ¿Quién debe apartarse?',
            'La Regla 13 se aplica a todo tipo de buque: el que alcanza siempre se aparta.'),
    (12, 1, 'A sailing vessel using her engine is still a sailing vessel under the rules, even with her sails set.',
            'Rule 3: a vessel under sail that is also using her engine counts as a power-driven vessel.'),
    (12, 2, 'Un velero que navega con el motor en marcha sigue siendo un velero para el reglamento, aunque lleve las velas izadas.',
            'Regla 3: un velero que además usa el motor se considera buque de propulsión mecánica.'),
    (13, 1, 'Which of these vessels must a sailing vessel keep out of the way of?',
            'Rule 18: a sailing vessel keeps clear of vessels not under command, restricted in their ability to maneuver or engaged in fishing.'),
    (13, 2, '¿De cuál de estos buques debe apartarse un velero?',
            'Regla 18: el velero se aparta de los buques sin gobierno, con capacidad de maniobra restringida o dedicados a la pesca.'),
    (14, 1, 'You sail with the wind on the port side and see a sailing vessel to windward, as in the picture. If you cannot tell which side her wind is on, you must keep out of the way.',
            'Rule 12: when in doubt about the other vessel''s tack, the vessel with the wind on the port side keeps out of the way.'),
    (14, 2, 'Navegas con el viento por babor y ves un velero a barlovento, como en la imagen. Si no sabes por qué banda recibe el viento, debes apartarte.',
            'Regla 12: si hay dudas sobre la amura del otro, se aparta el velero que recibe el viento por babor.');

INSERT INTO Answers (IDANSWER, IDQUESTION, POSITION, ISCORRECT) VALUES
    (1,  2, 1, 1), (2,  2, 2, 0), (3,  2, 3, 0),
    (4,  4, 1, 1), (5,  4, 2, 0), (6,  4, 3, 0),
    (7,  5, 1, 0), (8,  5, 2, 1), (9,  5, 3, 0),
    (10, 7, 1, 0), (11, 7, 2, 0), (12, 7, 3, 1),
    (13, 9, 1, 1), (14, 9, 2, 0), (15, 9, 3, 0),
    (16, 11, 1, 0), (17, 11, 2, 1), (18, 11, 3, 0),
    (19, 13, 1, 0), (20, 13, 2, 0), (21, 13, 3, 1);

INSERT INTO AnswerTexts (IDANSWER, IDLANGUAGE, TEXT) VALUES
    (1, 1, 'Both alter course to starboard'),
    (1, 2, 'Ambos caen a estribor'),
    (2, 1, 'Both alter course to port'),
    (2, 2, 'Ambos caen a babor'),
    (3, 1, 'The smaller one gives way and the larger one keeps her course'),
    (3, 2, 'El pequeño se aparta y el grande mantiene el rumbo'),
    (4, 1, 'When she comes up from more than 22.5 degrees abaft the other''s beam'),
    (4, 2, 'Cuando se acerca desde más de 22,5 grados a popa del través del otro'),
    (5, 1, 'Whenever she is the faster of the two'),
    (5, 2, 'Siempre que sea el más rápido de los dos'),
    (6, 1, 'When she approaches from ahead'),
    (6, 2, 'Cuando se acerca por la proa'),
    (7, 1, 'Keep your course and speed'),
    (7, 2, 'Mantener rumbo y velocidad'),
    (8, 1, 'Give way early, preferably passing astern of her'),
    (8, 2, 'Apartarte pronto, a ser posible pasando por su popa'),
    (9, 1, 'Speed up and cross ahead of her'),
    (9, 2, 'Acelerar y cruzar por su proa'),
    (10, 1, 'With small course changes, little by little'),
    (10, 2, 'Con pequeños cambios de rumbo, poco a poco'),
    (11, 1, 'At the last moment, to keep the right of way as long as possible'),
    (11, 2, 'En el último momento, para mantener la preferencia el mayor tiempo posible'),
    (12, 1, 'Early and substantially, so that the other vessel sees it clearly'),
    (12, 2, 'Con antelación y de forma franca, para que el otro la vea con claridad'),
    (13, 1, 'The vessel to windward'),
    (13, 2, 'El que está a barlovento'),
    (14, 1, 'The vessel to leeward'),
    (14, 2, 'El que está a sotavento'),
    (15, 1, 'The larger vessel'),
    (15, 2, 'El más grande'),
    (16, 1, 'The power-driven vessel'),
    (16, 2, 'El buque de motor'),
    (17, 1, 'The sailing vessel, because she is overtaking'),
    (17, 2, 'El velero, porque es el que alcanza'),
    (18, 1, 'Neither of them'),
    (18, 2, 'Ninguno de los dos'),
    (19, 1, 'A motorboat that is overtaking her'),
    (19, 2, 'Una lancha a motor que la está alcanzando'),
    (20, 1, 'A power-driven pleasure boat crossing her course'),
    (20, 2, 'Una embarcación de recreo a motor que cruza su rumbo'),
    (21, 1, 'A vessel engaged in fishing'),
    (21, 2, 'Un buque dedicado a la pesca');

-- ---------------------------------------------------------------------------------------------
-- Scenarios (id 0 is the tutorial; ids 3 and up are locked in the free version)
-- ---------------------------------------------------------------------------------------------

INSERT INTO Boats (IDBOAT, MODEL, BACKLEVER) VALUES
    (1, 'Yacht', 1),
    (2, 'Motorboat', 1);

INSERT INTO ScenarioTypes (IDSCENARIOTYPE, IDLANGUAGE, NAME) VALUES
    (1, 1, 'Sail'),
    (1, 2, 'Vela'),
    (2, 1, 'Motor'),
    (2, 2, 'Motor');

INSERT INTO Scenarios (IDSCENARIO, RESOURCE, WINDANGLE, TIME) VALUES
    (0, 'FirstTimeView', 45,   120),
    (1, 'Crossing',      90,   120),
    (2, 'Overtaking',    NULL, 150),
    (3, 'HeadOn',        135,  180);

INSERT INTO ScenarioTexts (IDSCENARIO, IDLANGUAGE, NAME, DESCRIPTION, RULEEXPLANATION) VALUES
    (0, 1, 'Tutorial',
           'Get to know your yacht: the wheel, the speed lever, the radar and the warnings.',
           'Remember the basics before you sail: keep a proper lookout, go at a safe speed and, when you have to give way, act early and clearly.'),
    (0, 2, 'Tutorial',
           'Conoce tu velero: el timón, la palanca de velocidad, el radar y los avisos.',
           'Recuerda lo básico antes de navegar: vigila en todo momento, navega a velocidad de seguridad y, cuando debas ceder el paso, maniobra pronto y con claridad.'),
    (1, 1, 'Crossing',
           'You are sailing with the wind on your port side and another sailing vessel on starboard tack is crossing your course. Reach the buoys without risk of collision.',
           'Rule 12: when two sailing vessels have the wind on different sides, the one with the wind on the port side keeps out of the way. Alter course early and pass astern of the other vessel.'),
    (1, 2, 'Cruce',
           'Navegas con el viento por babor y otro velero amurado a estribor cruza tu rumbo. Llega a las boyas sin riesgo de abordaje.',
           'Regla 12: cuando dos veleros reciben el viento por bandas distintas, se aparta el que lo recibe por babor. Cambia el rumbo a tiempo y pasa por la popa del otro.'),
    (2, 1, 'Overtaking',
           'Your motorboat is faster than the vessel ahead of you. Overtake her safely and reach the goal.',
           'Rule 13: the overtaking vessel keeps out of the way of the vessel being overtaken until she is finally past and clear. Pass with plenty of room.'),
    (2, 2, 'Alcance',
           'Tu lancha es más rápida que la embarcación que llevas por la proa. Adelántala con seguridad y llega a la meta.',
           'Regla 13: el buque que alcanza se mantiene apartado del alcanzado hasta que lo haya adelantado y esté franco. Pasa con amplio margen.'),
    (3, 1, 'Head-on',
           'Motoring your yacht along a channel, you meet a motorboat on a reciprocal course. Pass her safely.',
           'Rule 14: when two power-driven vessels meet head-on, each alters course to starboard so that they pass port to port.'),
    (3, 2, 'Vuelta encontrada',
           'Navegando a motor con tu velero por un canal, te encuentras de frente con una lancha. Crúzate con ella con seguridad.',
           'Regla 14: cuando dos buques de propulsión mecánica se encuentran de vuelta encontrada, cada uno cae a estribor para cruzarse por babor.');

-- The tutorial has a row for both types, so it lists under either filter and its result is saved for both.
INSERT INTO Results (IDSCENARIO, IDSCENARIOTYPE, IDBOAT, COMPLETED) VALUES
    (0, 1, 1, 0),
    (0, 2, 1, 0),
    (1, 1, 1, 0),
    (2, 2, 2, 0),
    (3, 1, 1, 0);

COMMIT;
