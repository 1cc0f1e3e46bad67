#!/usr/bin/perl
# Runs byacc on the grammar and turns its C output into the C# part of JSharpParser:
# the tables, the Token constants, yyNames and the actions. The driver is in yyParser.cs.
use strict;
use File::Temp qw(tempdir);
my ($grammar, $out) = @ARGV;
my $dir = tempdir (CLEANUP => 1);
system ("byacc", "-l", "-o", "$dir/y.c", $grammar) == 0 or die "byacc failed on $grammar\n";
open (my $in, "<", "$dir/y.c") or die;
my $c = do { local $/; <$in> };

my $cs = "// Generated from $grammar by genparser.pl; do not edit.\n"
	. "using System;\nusing System.Collections;\nusing Mono.CSharp;\n\nnamespace Mono.JSharp {\n\n";
my ($maxtoken) = $c =~ /#define YYMAXTOKEN (\d+)/;
$cs .= "public class Token {\n";
while ($c =~ /^#define (\w+) (\d+)$/mg) {
	$cs .= "\tpublic const int $1 = $2;\n" if $2 > 256 && $2 <= $maxtoken && $1 ne 'YYMAXTOKEN';
}
$cs .= "}\n\npublic partial class JSharpParser {\n";
foreach my $t (qw(yylhs yylen yydefred yydgoto yysindex yyrindex yygindex yytable yycheck)) {
	$c =~ /\b$t\[\] = \{(.*?)\};/s or die "no $t\n";
	my $values = $1;
	(my $name = $t) =~ s/^yy(.)/"yy" . uc $1/e;
	$name =~ s/yyDefred/yyDefRed/;
	$cs .= "\tstatic readonly int [] $name = {" . join (",", $values =~ /-?\d+/g) . "};\n";
}
my ($final) = $c =~ /#define YYFINAL (\d+)/;
$cs .= "\tconst int yyFinal = $final;\n";
$c =~ /yyname\[\] = \{(.*?)\};/s or die "no yyname\n";
my @names = $1 =~ /("(?:[^"\\]|\\.)*"|0)/g;
$cs .= "\tpublic static readonly string [] yyNames = {"
	. join (",", map { $_ eq "0" ? "null" : $_ } @names [0 .. $maxtoken]) . "};\n\n";
$c =~ /switch \(yyn\)\n\s*\{\n(.*?)\n\s*default:/s or die "no actions\n";
my $actions = $1;
$actions =~ s/yystack\.l_mark\[(-?\d+)\]/yyVals[$1+yyTop]/g;
$actions =~ s/\byyval\b/yyVal/g;
$cs .= "\tobject yyAction (int yyN, object [] yyVals, int yyTop, object yyVal)\n\t{\n\t\tswitch (yyN) {\n"
	. $actions . "\n\t\t}\n\t\treturn yyVal;\n\t}\n}\n}\n";
open (my $o, ">", $out) or die "cannot write $out\n";
print $o $cs;
