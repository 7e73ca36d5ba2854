/*
 * Holds the game's story text as one shared lookup table that maps integer keys to passages of
 * narrative prose. The class has no methods, so other code reads the public static field directly.
 * The static initializer fills the table once, when the type is first used, so every reader sees
 * the same instance. Keys run from 1 to 80 with gaps, and each key has at most one passage.
 * Callers that look up a number between two keys get no passage, so they must either check for the
 * key first or handle the lookup failing.
 */
using System.Collections.Generic;
namespace Story{
	/// <summary>
	/// The Story
	/// </summary>
	public class StoryText
	{
		/// <summary>
		/// Because the collection initializer calls Add for each entry, a repeated key would throw
		/// ArgumentException while the type initializes, and the whole class would be unusable.
		/// Lookup goes by key and not by position: Story[3] returns the Skull Cove camp passage,
		/// while Story[2] throws KeyNotFoundException because 2 is not a key. TryGetValue or
		/// ContainsKey avoids that exception. Dictionary does not guarantee enumeration order, so
		/// any reading sequence should come from sorted keys. The field is public, static and not
		/// readonly, so any code can replace it or change its entries, and every reader sees that
		/// change. Each verbatim literal keeps its line breaks and source indentation, such as the
		/// leading newline under key 14, unless a caller trims it.
		/// </summary>
		public static Dictionary<int, string> Story = new Dictionary<int, string>(){
				{1, 
					@"'Land Ho!'
					
					The lookout let out his cry just before midday. Finally, Captain Anne Rackham and her crew were coming into view of their destination; the mysterious and infamous Skull Island.
					
					'Look sharp lads!' shouted Anne as she strode across the deck. 'We've taken a lot of damage on the way here, let's not slip up at the last minute! Hold her steady!' Her ship, Harpie's Song, had indeed seen better days. Storms and multiple attacks from other pirates had all taken their toll.

Struggling on towards the coast, a strange mixture of excitement and fear descended upon Anne's crew. It took the rest of the day, but by sundown the ominous skull for which, according to legend, the island was named, leered down at them from atop the mountain. 'The legends are true!' cried Anne. 'Now the adventure truly begins'"},{3,
					@"The crew of Harpie's Song set up their camp as soon as they had landed. The 'Skull Cove'  offered little in terms of shelter to begin with, but the nearby jungle offered plenty of raw material and opportunities to hunt for food.

First-Mate Pate approached Captain Rackham. 'This island is much bigger than we thought Captain. We're glad to finally make land, but the lads are a bit wary, what with that skull up on the mountain leering at us.'
					
					'What do you mean?' asked Anne. 'It's obviously a sign that pirates are meant to be here! Remember, this is exactly where my Father's map indicated we should be. Stop being so superstitious!'
						
						As ever, Captain Anne decided to set an example. 'I'm not scared of ghouls, ghosts or goblins, especially when I'm hungry! So I'm off to catch my supper!'

As Anne stormed into the jungle with her musket, the crew had no choice but to follow her in to hunt. But as night drew on, nobody noticed a suspicious pair of eyes watching the crew from deep within the trees..."},{5,@"Days went by, and the crew began to settle into life at Skull Cove. Around the campfire one evening, First Mate Pate, Cook, and Captain Anne were discussing the next stage of the adventure.

'We're on the right track.' Anne began, 'The map has got us this far. Here you can see some locations marked for smaller amounts of buried treasure, but there should be a lot more to find as we explore the island.'
						
						Cook looked confused. 'How can there be so much treasure Captain?'
						
				Anne replied. 'That could be a long story Cook...'"},{7,
					@"Pate decided to explain to Cook why there would be so much treasure on Skull Island.
				
				'Many years ago, Anne's father, the great Captain Jack Rackham, robbed and sunk a fleet o' Spanish Ships returning from the New World with Aztec gold. Cursed Aztec gold...'
					
					Anne continued. 'Though my Father stole most of the gold and buried it in one main location, much of it was sunk but then later washed ashore. My Father's crew had to bury the smaller amounts close to wherever they landed.'

'And soon it will be ours!' Cook exclaimed. Anne laughed, but even she could not but help dwell on the idea that The Curse may come to eventually haunt her, as it had once done to her Father...

'We still have to be careful though Cook', Anne warned. 'I don't believe in The Curse, but something stopped my Father ever making it back home with the treasure. We have to make sure that we do not meet the same fate...'"},{9,@"Captain Anne's plans were going well. She had decided to split her crew into teams, some leading parties deep into the jungle, finding and marking the path towards the treasure, whilst the rest of the crew were tasked with building up a sizeable settlement at Skull Cove.

However, at the end of their first week, Pate spotted clouds on the horizon. 'That storm's going to be a biggun' Captain. I fear that it'll be the end of Harpie's Song. She's been a fine vessel, but even she cannot take a battering from those winds in her current state.'
					
					'You mean we'll be stranded?' Cook looked distraught.

'Not entirely. We've got a few small life rafts to get around the island, and eventually, we can repair The Harpie.' Anne reassured him. 'We've got plenty of materials here. We can get her ship shape again.'

But as the storm descended and wreaked havoc on Harpie's Song, Anne could not but help wonder if this was indeed the beginnings of The Curse taking effect..."},{10,@"The storm had left Harpie's Song in a sorry state. The mast was ruined, the sails were blown halfway across the seven seas by now, and her hull had been torn to pieces upon the rocks. With only a few lifeboats, most of the crew would be well and truly stranded until repairs could be made.

Nevertheless, Anne did her best to keep her crew's spirits high. 'We've almost cleared our path to the first buried treasure! It'll all be worth it, and a sign that our fortunes will turn around!'
					
				However, even First Mate Pate and Cook, her most trusted crewmen, looked unsure. After all, even with all the gold in the world, their adventure would be for nought if they could not get back to the mainland to spend it."},{11,@"Needing a victory to keep up morale, Anne lead one team herself into the jungle. Determined to reach the first batch of treasure, Anne continued long past dusk. Just as they were all tiring, Anne ordered a stop. 'We're here! Get your shovels!'

Exhausted, but eager to see the results of their quest through the hot and sweaty jungle, the crew began digging in earnest.

Cook was the one to strike first. 'Captain!' he cried, 'I've struck a chest! We've found the treasure!' But no sooner had the words left his mouth, a terrible howling cry emerged from within the dense jungle foliage.

AAARRRRROOOOOOOO!!!!!!!!!

The crew began to panic. 'Ghosts!' they cried. 'Savage Cannibals!' yelled some. 
'Demons!' shouted others. Anne was beginning to lose control of her men, but the cry only continued!

AAARRRRROOOOOOOO!!!!!!!!! AAARRRRROOOOOOOO!!!!!!!!!"},{13,@"AAARRRRROOOOOOOO!!!!!!!!!

The cry from the jungle was inhuman, other worldly. Anne's crew were beginning to panic, some running into the jungle in an attempt to escape the haunting cry. The wail was getting louder. And nearer. Louder still. Nearer still...
					
					KABOOM!!!
						
						Anne's musket rang out into the night, a deafening thud in contrast to the high pitched wail of the ghost-sound, which had now stopped completely.

'Are you men or mice?' bellowed Anne. 'You've got guns haven't you? And cutlasses? I don't know what it is out there trying to scare us, but I do know that I'd take my musket and sword over what any ghosts, any cannibals or any curse can throw at me! Now, are we taking this treasure or not?'"},{14,
					@"
Bolstered by their Captain's rallying cry, the remaining crew slowly regained their wits, and began to gather up the gold from the treasure chest. Dawn was breaking by the time they had finished their task, but the men who had ran into the jungle had not yet returned.
						
						Anne beckoned Pate over. 'I'd like you to wait here with a few men until midday, to see if the rest of our crew return.'

'And if they don't Captain?'
							
				'Get back to Skull Cove, as soon as you can. I don't think we're alone on this island...'"},{15,@"The excitement and celebration of discovering the first treasure chest was soured when First Mate Pate's gang returned without the missing crew who had ran off into the jungle. The Cove-crew who greeted them upon their return had nothing but questions.

'We heard the noises in the jungle Captain, was it devils? Ghosts? Cannibals?'

'I don't know and I don't care' Anne snapped. 'One round from my musket was enough to scare it off. Probably a wild cat. Those idiots should have stayed with us, and not run off into the jungle! I'm sure they'll find their way back, they've only got to head back towards the skull.'
					
				Days passed, and more foraging parties were sent into the jungle, but still there was no sign of her missing crew."},{16,
					@"Though the treasure hunting teams had cleared many paths into the jungle and they were making good progress exploring the island, Anne sensed a change in tactics was needed, and diverted more of her crew to the repair of Harpie's Song.  Being able to move around the island over land and sea would speed up their quest to find as much treasure as possible.

As evening drew in on the night of their first full moon on the island, Anne pulled Pate aside for a new mission. 'I want you to take a lifeboat, return to the mainland with some of this gold and to start recruiting more crew. It's clear we are going to need more men here to fully explore this island, to build a better settlement, and to replace any more men we may lose.'
					
					'You're so sure that we'll lose more of the crew Captain?' asked Pate nervously.
						
				But Anne could not reply. Instead, she stormed off to her hammock in the trees without speaking a word to anyone. 'There is no curse.' Anne muttered to herself, over and over throughout the night."},{17,@"Pate was as good as his word, and after only a week away, he returned with as many new recruits as he could, squeezed into his small vessel.
				
				'There's plenty more where these came from Captain' he enthused. 'Word is already getting around the Tavern at Old-Town about the gold we've found so far. There's all sorts interested in taking part in the quest for more. Blacksmiths, Miners, Alchemists, Armourers and even a Witch Doctor!'

'A Witch-Doctor?' asked Cook incredulously. 'What would we need with one of them?'

'Well, they could cast a spell on your food for starters Cook, you put too much blasted salt on everything!'

The crew laughed, and Anne was relieved to see some of their tension lift. But darker thoughts occupied her own mind. She couldn't help but think a Witch-Doctor and some magic of their own maybe useful to counter whatever The Curse may throw at them next...
				"},{18,@" Now with reinforcements from the mainland, Anne decided to send her teams back into the jungle, but in larger numbers.
				
				'I'm not getting caught out twice' she confided in Pate, 'but be on your guard.  It's a two day journey where we're headed, and we'll need to make camp after dark.'
					
					'Anything else a problem Captain?' asked Pate, 'You look worried.'
						
						'It's probably nothing' said Anne, 'But you got me thinking about the extra men we've recruited. I trust your instincts Pate, but if word gets around about us landing here, we may attract attention from other pirates. 

'Aye Captain. It is something to be wary of.' Pate admitted. 'The legend of this island and its fabled lost bounty is known by many. It's talked about in practically every tavern across the seven seas! But only we have the map, so I doubt anyone else would be here, not in force anyway. '
						
						'Hmm,' Anne muttered. 'With our bigger patrols, I'm sure we will be fine... but we will keep a watch out tonight just to be sure.'"},{19,@"As the night drew in, the crew nervously huddled around their campfires. Their Captain maintained a permanent scowl on her face, never letting her musket leave her hand. Just as Anne herself was beginning to nod off, she heard the other-worldly scream that had haunted them a few nights before.

AAARRRRROOOOOOOO!!!!!!!!!

The ghostly terror cry had returned! Though most of the newer members of her crew seemed to panic, Anne and Pate immediately noticed that the noise was much further away than it had been during their first encounter.

'Don't worry men!' Anne cried, 'Prepare weapons! Fire!'
						
						As one, the crew unleashed a volley of gunfire into the night sky. The silence that followed was all encompassing. Nobody spoke, every ear straining for the slightest of noise, to ensure that the ghostly predator was not moving any closer.
							
				It seemed the gun fire had done the trick. Still on their guard, the long night eventually gave way to dawn. Weary from their night time vigil, the crew slowly gathered up their camp and continued into the jungle..."},{20,@"The sun had almost set by the time Anne neared the location of the second treasure hoarde.
				
				'Not far now lads,' Anne shouted. 'Just around this path we should see a cave...' The words died in Anne's throat as the jungle path opened in front of the crew, revealing a small cave carved into the rock; with foot steps and the trail of something heavy leading away from it.

'Captain! Someone's been here before us!' Pate drew his sword and gathered the crew into fighting formation. 'They've not long been here either, these tracks are fresh!'

Anne was furious. It suddenly made sense; the howling noises haunting them in the jungle were a warning, or a ruse. Someone had been trying to distract them from day one, and had succeeded in delaying Anne's crew..."},{22,@"The discovery that somebody else was on the island, and had been deliberately distracting her crew so they could steal the gold first, made Anne furious. However, she determined not to give up yet. 'Pate! Can you track them?'
				
				Her first-mate ran up the path leading back into the heavy jungle foliage. 'I should think so Captain! They can't cover their tracks easily dragging a load of treasure behind them!'

'You heard the first-mate, lads!' Anne yelled. 'After them! There's gold to be had!'
					
					Cheering, the crew stormed into the jungle. 'We'll show them,' Anne thought. 'The predator now becomes the prey!'"},{23,@"Captain Rackham and her crew were sure that they would soon catch up to whoever had got to the second treasure chest before them. Hurtling through the jungle, Pate cried out in alarm as he exited the trees and almost fell headlong into the ocean!

'Watch out!' he cried, scuttling backwards from the cliff, his head going dizzy looking at the rocks far below.

It was a close call, the path had thinned out and Anne's crew were all toppling over each other.
						
						'What's happened?' Anne demanded. 'I can't see from back here!'
						
						'We've hit the coast Captain! There's only a narrow path here along the cliff-top. We best tread with care! But look!'
						
						Gesturing with his cutlass, Pate pointed further down the path which lead back down to the sea.
						
						'They've got a boat Captain, and we don't! Their head start means they've got away from us!  What do we do now?'"},{25,@"Whoever had stolen the second treasure chest before Anne's crew had made their escape across the bay in a small boat. Anne's crew had no time to build a raft to pursue them. She had to think quickly.

'We need to split our team in two,' Anne said. 'I want a small group to head back to Skull Cove. If The Harpie's Song has been repaired, I want you to set sail and rendezvous with us on the next part of the island. The rest of us will pursue on foot.'
						
						'We have the high ground Captain' said Pate, looking through his telescope. 'Though we aren't behind them, I can still keep them in sight, if we move quickly. I'll catch them landing ashore, and we can pick up their trail again. I can't quite see from here, but something about them looks familiar...'

But Anne did not have time to allow Pate to think further, as she ordered her crew to spring into action. The pursuit was still on!"},{26,@"Anne's team were exhausted, traipsing across the cliff-tops for miles, keeping the treasure-thieves small boat in sight for as long as possible. When the thieves eventually made land, Pate clearly saw them dragging a large chest back into the jungle.
							
							'We'll have no trouble following them Captain, once we catch up that is. They're not hiding their path very well by dragging all that treasure behind them!'
								
								It took another few hours before they reached the location where the thieves had left their boat behind. Before Anne could order her crew back into the jungle, she scuffed something with her boot.
								
								Looking down, she recognised a familiar shape. Digging it out with her hands, she found it was a belt buckle. A large pirate's belt buckle..."},{27,@"Uncovering the remains of a dead pirate, Anne scooped up the belt buckle. 'Pate? What do you make of this? Did this belong to one of our lost crewmen?' Anne asked.

Pate picked up the skull, carefully. 'Nay Captain. It's too old, he's not one of ours. But, looking at his clothes, I wouldn't be surprised if this was a member of your Father's original crew.'

Anne's jaw dropped. Perhaps this meant... 'Cook, how old is this body? Is there a chance he died recently? Could other member's of my Father's crew be alive?'
								
								'It's hard to tell Captain' Cook replied. 'You see, the skull isn't normal. There's only one way you get bone looking like that Captain.'

The crew looked confused. Cook continued. 'This skull has been stewed Captain, make no mistake. There were cannibals on this island, maybe there still are...'"},{28,@"Undeterred by the gruesome discovery that cannibals may also be occupying this island, Anne gave the order to carry on the pursuit into the jungle. However, nightfall overtook them, and they had to make camp.

Learning from their previous adventures, they lit only the smallest of fires to avoid attracting attention from the 'ghostly noises', which they now suspected, had been the thieves all along.
								
								'This doesn't make sense Pate.' Anne said, poking the fire gently. 'If cannibals have lived here for a while, why would they now go after the treasure?'

Pate thought it over, but had no immediate answers. 'Not sure Captain. Maybe it isn't cannibals at all. It could be someone else. Or whoever it was, The Curse...'
									
									'Oh behave!' Anne snapped. 'There's something else going on. There's more to this than meets the eye.'
										
										Anne eventually turned to sleep, and she dreamt of her Father. He was trying to tell her something, but when morning came, her Father's ghostly messages remained firmly forgotten in her dreams..."},{29,@"Arising early the next day, the team headed into the jungle, following the trail made by the heavy, stolen treasure chest. Fairly soon, they encountered a steep path heading up towards a mountain draped in heavy mist. 

'The fog is thick' muttered Pate. 'But it should soon break if I can read this wind right. Stay together though, in case we are being watched.'

Wearily, the crew began their ascent. Sure enough, as they neared the summit, the ground began to flatten out and the fog began to lift. As the last of the eerie mist drifted away, two shapes revealed themselves in the distance. Twin skulls leering at them in warning!"},{30,@"Anne's crew had encountered two skulls at the top of the mountain, appearing to laugh at them. Grotesquely perched atop two supporting posts, the grinning skulls guarded over a rickety, rotten and perilous rope bridge over a deep ravine.
											
											Staring into the depths, the crew could see razor-sharp rocks waiting below that could tear them asunder. On the other side of this precarious bridge awaited a large settlement, which could only be the gruesome home of the cannibals themselves...
											
											Anne put on a brave face for her men. 'Alright; this is it. Time to steal back our gold!'
				"},{31,@"The skull bridge looked old, worn and frayed. It was so long that the middle section was swaying from left to right in the wind. The skulls seemed to be goading them, daring them to cross the bridge, yet laughing at the audacity of anyone making such a crossing.
				
				'I'm not so sure about this Captain.' Pate said. 'This bridge looks perilous enough, but I think it has been sabotaged too. Some planks are missing in gaps that are too big to haul treasure across. They must have taken planks out as they went across to stop us. It's no use.'
					
				Captain Rackham trusted her First-Mate, and took his words seriously. Yet her instinct was telling her that she was missing something... And that they could not give up."},{33,@"The crew were only halfway across the bridge, when Anne called a stop.
				
				'I think Pate is right about this bridge. It is too dangerous. No doubt they'll have watchers on the other side. With any long range weapons we're done for as soon as we get halfway across. But...'
					
					Pate knew his Captain well enough to know when a plan was afoot. 'You've got an idea Captain?'

'Aye Pate,' she replied. 'There's been more than meets the eye to this island all along. Well, now it's our turn. We're going to show them exactly what it is they want to see...'"},{34,@"After discussing the plan with her crew, Captain Anne turned and led the charge across the final part of the bridge. 
				
				'Almost there!' Anne yelled, 'Hold on!'
					
					'Captain! Look out!' yelled Pate, 'They're looking like they are going to cut the ropes!'

An argument seemed to breaking out amongst the Thieves, some wanting to cut the bridge and drop the Anne's pirates into the abyss, others wanting to preserve the bridge, risking battle but keeping their walkway intact.
						
						Before it could be resolved, Anne felt the bridge lurch beneath her feet. Someone had cut the bridge's ropes! They were going to fal!

 'Hold oooonnnnnnn!' Anne yelled as the bridge went slack!

Looking on in amazement, the thieves could only watch as the pirate crew dropped out of sight, swallowed by the foggy ravine to meet their doom upon the rocks below..."},{35,@"A deathly silence had fallen over the ravine where, until just a few moments ago, had stood the thieves' rope bridge. An argument broke out amongst them; nobody seemed to be sure who had given the actual order to cut down the bridge!
					
					Fighting broke out amongst a few of the leaders. Punches were thrown, knives were drawn, and before anyone knew what was happening, a full on brawl was taking place.
						
						Amongst the commotion, nobody noticed Captain Anne Rackham's hand appear above the cliff's edge...
						
						If only one of the thieves had broken away from the fighting, and looked over the ravine's edge, they would have been met with the sight of Captain Anne, cutlass between her teeth, and twenty of her best men climbing the planks of the former bridge like a ladder.

Without uttering a word, Anne made it to the top and helped her men clamber to safety. The thieves were so busy fighting each other, nobody had noticed their climb to safety!"},{36,@"'That's a rum thing Captain,' whispered Pate, 'I was expecting a fight to the top! Your idea of cutting the bridge ourselves has really put the cat amongst the gulls!'
						
						Anne smiled and allowed herself a moment to catch her breath. 'Well, though I hate to break up a good fight, let's press the advantage...'

Using the jungle for cover, Anne's crew surrounded the brawling thieves. It was clear now that they were dressed in pirate garb, and were not cannibals after all. Just as the fight seemed to be winding down, Anne stepped out of cover and fired one musket shot into the air.
						
						BANG!
						
						'Good evening everyone!' shouted Anne to the astonished thieves. 'My name is Captain Anne Rackham. These are my pirate crew. Put down your weapons! We have you surrounded, and now, we're going to steal back our gold!'"},{38,@"Knowing they were beaten, the thieves surrendered immediately to Anne's crew. They only numbered ten in total, and they were a sorry looking bunch. Pate immediately recognised some of them and shouted to his Captain.
						
						'Captain! These men are traitors! They are from our crew!'
						
						'What?' Anne was shocked. 'Who? How, Why?' She was so angry that all of her questions came out at once. 'Explain yourself!' Anne demanded, drawing her cutlass and pointing it at the leader of the thieves.
						
						Their leader spat at the ground. 'It's simple. We're pirates, and we had a better offer. Besides, we didn't want to end up like your Father's crew.'
						
						Anne pressed the blade to the leader's throat. 'Explain what you mean, carefully and precisely, if you want to live.'

'Fine!' he replied. 'Everyone knows your Father ignored The Curse, and stayed longer on this island than he should have done. Some of his men disagreed and left, others stayed and were trapped. They were no hunters, and so they resorted to cannibalism. Maybe they ate your Father!'

'You lie!' Anne growled. 'Sounds like my Father was the victim of a mutiny! He would never allow...'

But Anne did not get to finish her sentence as a terrifying, but now all to familiar cry, arose from surrounding jungle.

'AAARRRRROOOOOOOOO!!!!'"},{39,@"'AAARRRRROOOOOOOOO!!!!'

The ghostly noise of the 'Jungle Demon' erupted all around them. Though Anne and her crew no longer panicked at the noise, the same could not be said for the thieves. Despite being held at gun-point by Anne's crew, the terror that the noise instilled into them drove them wild!
						
						'AAARRRRROOOOOOOOO!!!!'
						
						'Get back here or we'll shoot!' Anne yelled, but to no avail. The thieves were terrified; faces white in fear, convinced The Curse had come to get them, running in all directions with no purpose, driven by fear!

'They're getting away Captain' shouted Cook, 'What do we do?'
						
						'Let them,' said Anne, lowering her musket. 'Did you notice what just happened? We thought that they had been scaring us with that noise all along, but they were terrified! There's someone else on this island besides us and any spies.'

'Aye Captain' added Pate, 'Someone, or something...'"},{40,@"Having won back the second treasure chest, Anne decided a short rest was due. She sent two men to light a beacon on the cliffs so as to give The Harpie's Song a place to rendezvous with them. They also kept a watch for the next few days, but neither 'Jungle Demon' nor the traitorous spies returned.

With two fully laden treasure chests of gold, and additional smaller chests of Captain Jack's sunken lost bounty still washing up on the shore, Anne's crew were doing very well for themselves. Though the idea of spies in her own crew working against her was worrying Anne, there was one last bit of good news at least.

'There's someone here to see you Captain,' said Pate, pointing to the island's west coast.

Glinting her eyes into the setting sun, Anne saw The Harpie's Song, sailing into view, fully restored and ship-shape again!"},{42,@"With the return of Harpie's Song, Anne was able to make much better use of her men and the resources back at Skull Cove. More recruits were arriving from the mainland all the time, tempted into Anne's service by the promise of the lost bounty and the gold they had already recovered. Though Anne asked Pate to triple check their background and loyalties, not wanting to employ any more spies or thieves in her own crew...
				
				Anne asked Cook and Pate to join her for a meeting in her cabin to discuss their next move. 'I'm giving the crew a day or two to relax,' she explained 'But then it is back to work. In the meantime, I need you to both tell me everything you know about my Father's old crew. That thief implied my Father's crew had a mutiny, and I need to know the full story.'

Pate poured himself a large rum before sitting down wearily. 'Ah Captain. I think I may have finally pieced together what has happened. It involves a black hearted pirate, whose name I never hoped to hear again. But there's no avoiding it now. It's time we talked about Captain Tortuga..."},{
					45,
					@"The Harpie's Song was making good progress around the far side of the island, dropping off smaller landing parties to pick up treasure chests as marked on Anne's map. Anne herself stayed at the wheel most of the time, dwelling on what Pate had revealed about her Father and his original crew.
				
				'Captain Tortuga' she muttered to herself, over and over.
					
					Pate had heard stories up and down taverns wherever he went, but he only pieced it together once the lead thief had revealed Captain Jack's fate after a mutiny lead by a man named Tortuga.

Tortuga himself had started as a talented but ambitious first-mate, working for her Father when they had attacked the original Spanish fleet carrying the lost bounty. But Tortuga and the men loyal to him were too greedy and superstitious. Tortuga convinced his men that there were too many crew to share the existing gold with, and they were better off leaving Captain Jack behind and taking what gold they had, whilst they could.

Stealing the only ship they had, Tortuga left her Father and his loyal men to rot on the island, with no way of escaping. Evidently, some of them were forced to become cannibals...

'The recent activity on the island only points to one thing,' Pate had said. 'Tortuga's spies and thieves in our crew will have let him know that it's now safe to return to the island, Captain. He'll be here, and he'll want the rest of your Father's gold...'"},{48,@"The crew were making good progress around Skull Island, and the smaller islands surrounding it. Anne began to realise that over the years many pirates, all without the aid of the map that she had inherited from her Father, had tried to raid Skull Island in search of the lost bounty. But all had seemingly failed.
				
				There were signs of building and raiding all around the island. Anne's crew found signs of abandoned bases, lighthouses and fortresses at various stages in their quest. Yet every habitation they came across was deserted.

'No doubt, this is what lead to stories of The Curse,' Anne assured her crew. But even Anne could see that her crew still believed The Curse was real, and all the abandoned buildings they found only convinced them further.

After a few profitable but uneventful days, eventually Anne was approached by Pate with a grave look on his face.

'What is it?' Anne asked, knowing something was wrong."},{50,@"Anne invited Pate into her cabin to discuss whatever bad news Pate was about to bring her.

'I was afraid this might happen Captain,' Pate began. 'We still have some spies in our crew. Recruiting from the mainland has attracted some unwanted attention. We're victims of our own success, Captain.'
					
					'What do you mean?' Anne asked.
						
						Pate continued. 'With all the gold we've been spending, word has got out about our success. They say you have broken The Curse Captain... And as such, other people will want their share of the fabled lost bounty. Meaning, Tortuga and his own pirates.'

'But that's always the way with pirates' Anne replied. 'We can defend ourselves, and everyone here is getting paid, right?'
						
				'Some folks must not think they're being paid enough Captain,' Pate replied. 'We found two dead crewmen this morning and one missing boat. We've had spies in our camp, perhaps from the very beginning...'"},{53,@"Captain Anne Rackham had decided that she was sick of being kept in the dark. The spies in her camp seemed to know more about this island than she did. No doubt the evil Captain Tortuga was the source of this knowledge, and he seemed to be one step ahead of her! Enough was enough.
				
				She had asked Pate to reveal to the treasure-hunting teams that a new location had been found, and that a team was to head out at first light. But amongst the teams Pate was to give a different location on the compass.
					
					'That way, we know which team has the spies, and we can separate them from the rest of the loyal men. You and I will then sneak up on them in the night, and finally get some answers!' Anne had explained.
						
				Sure enough, two footprints lead out from their camp to the south of the island. The spies had fallen for their trap! And now Anne was finally going to get her answers..."},{55,@"'Put down your weapons you lily-livered cowards, or by Neptune's Beard I'll blow you into the next world quicker than you can you can blink and don't think I won't!'
				
				Pate certainly could put the fear into his enemies when he tried, and Captain Anne was glad that she had brought him along to do so!
					
					Having followed footprints from their camp to one of the fake locations Pate had lied about, Anne now had two spies caught in the act of betrayal. The men were amongst the most first batch of recruits they had taken from the mainland, and it made Anne sick thinking of how long information had been leaked to her enemy, Captain Tortuga.
						
						'Talk!' Anne demanded, 'Or we'll tie you up and leave you as a gift for the Jungle-Demon!'

Though Anne still doubted the Demon was real, it seemed that all of Tortuga's men firmly believed in the curse, and this was their weakness. The men were cowardly, and were terrified of being left in the jungle alone. They began to spill the beans."},{57,@"Captain Anne had all the information she needed from the spies they had captured last night. Anne discussed her next move with Pate and Cook.
				
				'So it turns out Tortuga did think The Curse was real.' Anne explained. 'When he betrayed my Father and his men all those years ago, he only had part of the treasure, and a partial copy of the map. He was rich for a time, but eventually his share of the gold ran out, and brought him ill fortune...'
					
					'What do you mean?' asked Cook. 'The Curse?'
						
						'Aye, that's what Tortuga thinks at least.' Pate answered. 'But when he heard our Captain Anne had landed at Skull Island, and that The Curse had apparently not struck, he thought it was safe to return. His spies and thieves were working for him even before we left the mainland. The chase for the second treasure chest was all meant as a distraction. We were up north, while he was looking for something on the south coast of the island.'

'He was looking for the final location of treasure' Anne continued. 'Where my father hid almost all of the Lost Bounty. And thanks to the spies, we now think it is here.'

Anne pulled out the map, and pointed to a mark behind the mountains of Skull Cove. 'That is where we will find everything we are looking for. A place called The Demon's Maw!'"},{59,@"Gathering all of her forces, Captain Rackham was leading an attack on land and sea on the location of The Demon's Maw. The spies had described it as a gigantic demon's skull carved into the face of a mountain, with lava and fire glowing from within. The terrifying visage was designed to scare away anyone but the bravest, or most foolish, from discovering the secrets within.
				
				Anne was enjoying one last full meal in her cabin, before heading into the battle that she knew would soon come. Pate reported to her in her cabin.
					
					'We're ready for battle Captain' Pate said confidently. 'We've got raiding parties on foot hiking over the mountains from Skull Cove, and The Harpie's Song is fully loaded with all the cannon and armour we can carry. The gold will be ours, don't worry.'
						
				Anne continued peering out over the horizon, distracted and eager to reach their destination. 'It isn't just about gold anymore Pate' she said. 'It's about clearing my father's name. It's about vengeance!'"},{60,@"It was nightfall when The Harpie's Song rounded the corner into the bay that was home to the The Demon's Maw. As Anne's vessel charged into the bay, she could make out two, no three, smaller enemy vessels already anchored off the shore.

'Ready men!' Anne cried from the top deck. 'They've got more boats, but we've got more men! The better men! We aim straighter, fire further, fight harder and can take more than they can dish out! We are real pirates! Who is with me?'

Anne's crew cheered in unison. They were behind their Captain, one hundred percent!
					
					'All right then. Ready, Aim, Fire!'
						
						BOOM, BOOM, BOOM!
						
						The Harpie's cannon shattered the silence that had filled the bay moments before. Careening into the water around the enemy ships, the cannonballs exploded and found their targets. Already, taken totally by surprise, one of the vessels began to leer to one side, sinking in the water before their very eyes.

On the land, Anne's Cove-crew burst from the trees and began sharpshooting any of Tortuga's men patrolling the shore.

The battle of The Demon's Maw had begun! "},{63,@"BOOM! BOOM! BOOM!
				
				Smoke, fire and explosions filled the night sky, as Captain Rackham's vessel, The Harpie's Song, entered into battle with the two remaining vessels of her enemy, Captain Tortuga. From experience, Anne knew that the shallow waters of the bay limited the movement of all the ships, but that meant an advantage to her bigger, heavier ship as it could take, and dish out, much more damage despite being outnumbered.
					
					However, Anne knew that her enemy would be thinking the same thing. 'If Tortuga has any sense, he is on the mainland and leading a raiding party on foot to the Demon's Maw. He'll have another escape vessel somewhere else on the island. It's time for me to go and get him!'

Though Pate wanted to go with her, Anne ordered him to stay behind. 'You're my First Mate, you have to make sure I have a ship to come home to. I'll be fine.'

Grimly, Pate went back to barking orders to the rest of the crew, holding their ground against the enemy ships. Amongst the smoke and confusion, Anne and a team of four men slipped into the night aboard a lifeboat, heading for the shore and the dim, red glow coming from the mountain, and The Demon's Maw..."},{65,@"It did not take long for Anne and her men to land on the beach and follow the rugged path that lead to The Demon's Maw. In front of them towered a gargantuan skull, the face of a demon roaring at all who approached. From its mouth were carved gigantic steps, and from within a secret cave glowed with the terrible hell-fire of molten rock.

It was truly a wondrous and terrible sight to behold, but Anne only had eyes for her enemy; Captain Tortuga!

Scaling the steps, she could make out a few men making the ascent to the entrance of the cave that lay inside The Maw, amongst them a tall grizzly figure with a long, flowing cape. This had to be Tortuga!

'Tortuga! You traitor! Halt!'"},{67,@"The grizzly figure in the cape stopped and turned at Anne's challenge, drawing his sword. Now Anne was sure this was her enemy, the man was old, grizzled and had an evil glint in his eye. He was stooped, and Anne could see he walked with a limp.
					
					Though a commanding presence, Anne could see that the man had clearly experience a lifetime of ill fortune. A feverish look of desperation and greed haunted his eyes; Tortuga knew his goal was so close!
					
					Tortuga yelled back at Anne, mockingly. 'What! A mere waif of a girl dares to call me traitor? Be gone with you, weakling, I have business here!' Tortuga turned away from her, clearly deeming her a non-threat!
						
						In response Anne drew her rifle, and with an expert eye fired at Tortuga. Before the man could even blink, Anne had blown a hole right through his Captain's Hat, blowing it away in a single shot.

'I'm no mere girl!' Anne crowed confidently. 'I name you mutineer, traitor and coward! I am the daughter of Captain Jack Rackham. An honourable pirate you betrayed! I am here for vengeance!'
						
						Tortuga drew his own pistols in return and took cover behind a rock, signalling his men to come to his aid. 'That's impossible!' he yelled.

'Not so Tortuga. I am here to finish what The Curse started . It has sent me to you, and now your days are numbered!'

Anne and her men charged, guns blazing!"},{69,
				@"It was all a blur of gunpowder and steel, as Anne's men charged at Tortuga and his forces. Tortuga had already, seemingly, been inside The Demon's Maw and captured some of the treasure, which should have only helped Anne, as his men were too distracted trying to defend the gold than defending their Captain. 

However, Anne's reinforcements from Skull Cove had not yet arrived, and she was heavily outnumbered. Anne's plan relied upon Tortuga running out of ammunition, then she would fight him with a sword, confident in her own ability versus the frail old man Tortuga had become. As it stood though, Anne could not reach Tortuga, as his men still had the advantage with rifles.

'It's impossible to sneak up on him yet' Anne murmered between gritted teeth. 'But maybe he has the same idea...'
						
						But Anne's realisation came too late. Pressing the same advantage she had been waiting for, Tortuga and his men burst from the trees, having caught Anne in a pincer movement!

'You were too eager, girl!' Tortuga gloated, reloading his pistol. 'And now, you're mine!'"},{70,@"Anne had thought her surprise attack would have been enough to overpower the older, frail Tortuga, but she had underestimated the number of men he had corrupted and bought into his service. And now he had her at gunpoint!
				
				'All this time I never knew Jack Rackham had a daughter,' Tortuga drawled. 'I see you have inherited his stupidity. He always underestimated me too.'
					
					Tortuga finished reloading, and then aimed his pistol at Anne. 'I suppose I owe you some thanks though. I never wanted to find Skull Island, with the so-called Curse dogging me every day! But knowing you had re-discovered its location and were enjoying the lost bounty, I decided to stop being a slave to superstition. All this time, all I had to was to come back, and simply take what was mine.' Tortuga spat at the ground. 'So much for The Curse after all.'
						
						No sooner had the words left his mouth, the deafening roar of the now familiar 'Jungle Demon' returned, louder and more terrifying than ever. It was coming from The Demon's Maw!
						
				AAARRRRROOOOOOOOO!!!!"},{72,@"AAARRRRROOOOOOOOO!!!! AAARRRRROOOOOOOOO!!!!
				
				Pandemonium broke loose amongst both Anne's men and Tortuga's. At the overwhelming sound coming from the Demon's Maw, the men fled into the jungle, leaving just Anne and Tortuga at the foot of the steps, desperately trying to cover their ears.

 Although Anne had suspected the 'Jungle-Demon' to have been an artificial noise all along, she had assumed incorrectly that Tortuga had been behind it, trying to scare off her crew. She could see now that this wasn't the case! Was the demon real?

As the noise stopped, Tortuga was first to his feet, sword in hand. 'Blasted cave demons and superstitious nonsense!' 

Anne had no escape. Her men were scattered, she could barely stand, and had misplaced her rifle and cutlass in all of the confusion. She closed her eyes and prepared for the end. 'I'm sorry Father,' she whispered. 'I failed to avenge you.'"},{74,
						@"Tortuga's cutlass touched her throat. 'I've had enough!' The Captain drawled. 'Nice try, but I'll end you now Rackham, just as I ended your Father!'

As Anne closed her eyes and prepared to embrace her end, she heard a 'thrum', a whistling noise and a scream from Tortuga. Opening her eyes, she could see the Captain holding his bloody sword hand, with an arrow pierced straight through it.
					
					Looking around to see where the arrow had come from, she made out a figure in a black cape, stood atop The Maw, holding a crossbow. Descending the steps and drawing another arrow, the figure spoke.
						
						'That was your problem Tortuga!' the figure said, 'You never finished the job the first time round.'
						
				Anne gasped. 'Father?'"},{75,@"Anne was stunned! The figure who emerged from The Demon's Maw, and who had disarmed Tortuga with an arrow, was claiming to be her Father!

The figure did not take his eyes off of Captain Tortuga, even as he drew another arrow to his bow. 'You left me here Tortuga,' it said. 'You betrayed our crew, left us for dead. Made them into cannibals, and stopped me from returning home. You stopped me from seeing my daughter grow up.'

Tortuga was stunned, and visibly distraught. 'It can't be! You're dead! I left you here twenty years ago!'

Jack Rackham replied solemnly. 'And I've been defending this island ever since, from the likes of you.'
					
					Anne could not help herself. 'Father? Is it really you?'
						
						The figure turned to look at her briefly, tears in his eyes. 'Yes Anne. It's me. I'm sorry. I...'
						
				Captain Jack never got to finish his sentence, as Tortuga had been waiting for Jack to look away. With a devilish speed, he whipped into his belt, pulled out a small pistol, and fired at Captain Jack! "},{77,@"'Nooooo!' Anne screamed, running towards her Father.
				
				Tortuga's shot caught Jack in the chest, but as he fell, Captain Jack loosed one last arrow at Tortuga, and his aim was true! Tortuga was hit in the ribs, the arrow piercing his black heart. As he staggered to the ground, the last thing Tortuga saw was The Demon's Maw, glowing angrily above him, growing larger, and larger... The Curse had finally come to devour him once and for all.
					
					Anne held her Father in her arms, as he lay dying. Both of them had tears streaming from their eyes, but it was Jack who spoke first.
						
						'Anne, I'm so sorry. So sorry. I could not return. I was cursed...'

'What do you mean?' Anne said. 'Why? Why couldn't you come home?' She couldn't help herself asking the question which had haunted her all of her years.

Jack was wheezing, suffering from his wound. 'I don't have long Anne. You have to know, The Curse, it is real. I'll explain everything.'

As the mountain itself seemed to start exploding all around them, with volcanic fire erupting into the night sky and smoke pouring from the Demon's Maw, Anne only had eyes for her Father.
							
				Hell itself could wait, Anne thought. 'I'm here Daddy,' she said. 'You can talk to me about whatever you want. I'm not going anywhere.'"},{78,@"First Mate Pate staggered into the rocky clearing in front of The Demon's Maw amongst fire, smoke and ash. Having won the battle at sea, he had come looking for his Captain. Coughing and spluttering, he made out two figures crouched against the steps of The Maw.

'Captain!' he yelled. 'We have to get you out of here, the whole island is breaking apart!'

Anne looked up, tears streaming from her eyes. She knew it was time to go, but she did not want to leave. 'But I've only just found him,' Anne said.
					
					Pate gently touched his Captain on the shoulder. 'Aye Captain. It's a miracle, but don't let it be one that goes to waste. He would want you to leave. We have to go.'
						
						Noticing the treasure chest Tortuga had dragged out of the cave, Pate went to retrieve it. As he went to retrieve it, he heard Anne say 'No. We have to leave it. Trust me Pate. Please.'
						
						'But Captain? We're pirates...' Pate began, but something in the look of his Captain's eyes made him pause. The mountain shuddered again, and fresh hellfire seemed to be welling up from within The Demon's Maw.

Mysterious forces were at work, Pate thought, and he was not one to trifle with them. Gently, he helped his Captain up from her feet, as she said goodbye to her Father one last time.

They made it back to The Harpie's Song, just as they heard one final deafening  volcanic roar. The Demon's Maw had come to life, and it was now beginning to swallow the island."},{80,
				@"Two days after their escape from Skull Island, Anne finally felt ready to explain everything to her crew. But she wanted to start with her closest friends, Pate and Cook, and so asked them to join her in her cabin. Anne rolled out a map in front of them as she talked.

'My father was abandoned by Tortuga, but he had already inherited his part of The Curse. He was tasked with defending the gold, as it would lead to a terrible secret. The 'Jungle Demon' noises? That was him, scaring off pirates and raiders. Someone or something forced him to stay and become the island's guardian, else risk the curse affecting him and his family. That was why we could not take any more gold with us as the island was sinking. We would have inherited it.'

 'What sort of secret Captain?' Cook asked.

'One of the most ancient secrets there are Cook.' Anne replied. 'The gold never belonged to the Aztecs, in fact it was their undoing as part of The Curse. They stole it from Skull Island many, many years ago.'

Pate was slowly putting the pieces together. 'Skull Island was no ordinary island was it Captain?'

Anne smiled sadly, 'No. Skull Island was actually the last outpost of the long lost Kingdom of Atlantis.'

Cook and Pate were both speechless.

Anne continued. 'I didn't believe it either. But the gold, The Curse, the way that nobody can ever find Skull Island without the map... It moves around you see. We were cursed as soon as we found that first treasure chest. True, we spent some of the gold, but it lead to ill fortune. We lost good men, and I lost my Father all over again.'
							
							Pate sighed, but tried to cheer up his Captain. 'Well, it sounds like it could have been a lot worse. We should be glad then that we never got to all the gold inside the mountain after all.'
								
								'What next then?' Cook asked. 'We have to find some sort of treasure to keep ourselves going? Don't we?'

Anne looked at them both and smiled. 'Yes we do. The gold may have been cursed, but there are all sorts of treasure. My Father knew that, when he gave me this.' Anne gestured to the map below her on the table.

'You see lads, this is the map to Atlantis itself.' Anne set her dagger into the point on the map which marked the ancient civilisation.

'So what are you standing around for?' she asked. 'There's treasure and adventure to be had! Set sail for Atlantis!'
								
				TO BE CONTINUED!"}
			};
	}
}
